// Stand-in for the Android plug-in's Play billing (SA.Android.Vending.BillingClient) and its settings (SA.Android): nothing is paid unless a test completes a purchase.
using System.Collections.Generic;
using System.Text.Json;
using SA.Android.Vending.BillingClient;
using SA.Foundation.Templates;

namespace SA.Android
{
    public class AN_Settings
    {
        public static readonly AN_Settings Instance = new AN_Settings();

        // Products set up in the plug-in's settings; their details answer SKU queries for the same ids.
        public List<AN_SkuDetails> InAppProducts = new List<AN_SkuDetails>();
    }
}

namespace SA.Android.Vending.BillingClient
{
    public interface AN_iBillingClientStateListener
    {
        void OnBillingSetupFinished(SA_iResult billingResult);
    }

    public interface AN_iPurchasesUpdatedListener
    {
        void OnPurchasesUpdated(SA_iResult billingResult, List<AN_Purchase> purchases);
    }

    public interface AN_iSkuDetailsResponseListener
    {
        void OnSkuDetailsResponse(SA_Result billingResult, List<AN_SkuDetails> skuDetailsList);
    }

    public interface AN_iConsumeResponseListener
    {
        void OnConsumeResponse(SA_iResult billingResult, string purchaseToken);
    }

    public class AN_SkuDetails
    {
        public AN_SkuDetails(string sku)
        {
            Sku = sku;
            Title = sku;
        }

        public string Sku { get; set; }
        public string Type { get; set; } = "inapp";
        public string Title { get; set; }
        public string Description { get; set; } = string.Empty;
        public string Price { get; set; } = string.Empty;
        public long PriceAmountMicros { get; set; }
        public string PriceCurrencyCode { get; set; } = string.Empty;
        public string OriginalPrice { get; set; } = string.Empty;
        public long OriginalPriceAmountMicros { get; set; }
        public string FreeTrialPeriod { get; set; } = string.Empty;
        public string IconUrl { get; set; } = string.Empty;
        public string IntroductoryPrice { get; set; } = string.Empty;
        public long IntroductoryPriceAmountMicros { get; set; }
        public int IntroductoryPriceCycles { get; set; }
        public string IntroductoryPricePeriod { get; set; } = string.Empty;
        public string SubscriptionPeriod { get; set; } = string.Empty;
        public bool IsRewarded { get; set; }

        /// <summary>
        /// This JSON is built from seven of the properties here. In the plug-in it is the JSON that
        /// Play returned for the product, with all of its fields.
        /// </summary>
        public string OriginalJson
        {
            get
            {
                return JsonSerializer.Serialize(new Dictionary<string, object>
                {
                    { "productId", Sku }, { "type", Type }, { "title", Title }, { "description", Description },
                    { "price", Price }, { "price_amount_micros", PriceAmountMicros }, { "price_currency_code", PriceCurrencyCode }
                });
            }
        }
    }

    public class AN_Purchase
    {
        public enum State
        {
            UnspecifiedState,
            Purchased,
            Pending
        }

        public string Sku { get; set; }
        public string PurchaseToken { get; set; }
        public State PurchaseState { get; set; }

        public class PurchasesResult : SA_Result
        {
            public PurchasesResult(List<AN_Purchase> purchases)
            {
                Purchases = purchases;
            }

            public List<AN_Purchase> Purchases { get; private set; }
        }
    }

    public class AN_SkuDetailsParams
    {
        public AN_BillingClient.SkuType Type { get; private set; }
        public List<string> Skus { get; private set; } = new List<string>();

        public static Builder NewBuilder()
        {
            return new Builder();
        }

        public class Builder
        {
            private readonly AN_SkuDetailsParams built = new AN_SkuDetailsParams();

            public void SetType(AN_BillingClient.SkuType type)
            {
                built.Type = type;
            }

            public void SetSkusList(List<string> skus)
            {
                built.Skus = new List<string>(skus);
            }

            public AN_SkuDetailsParams Build()
            {
                return built;
            }
        }
    }

    public class AN_ConsumeParams
    {
        public string PurchaseToken { get; private set; }

        public static Builder NewBuilder()
        {
            return new Builder();
        }

        public class Builder
        {
            private readonly AN_ConsumeParams built = new AN_ConsumeParams();

            public void SetPurchaseToken(string purchaseToken)
            {
                built.PurchaseToken = purchaseToken;
            }

            public AN_ConsumeParams Build()
            {
                return built;
            }
        }
    }

    public class AN_BillingFlowParams
    {
        public AN_SkuDetails SkuDetails { get; private set; }

        public static Builder NewBuilder()
        {
            return new Builder();
        }

        public class Builder
        {
            private readonly AN_BillingFlowParams built = new AN_BillingFlowParams();

            public void SetSkuDetails(AN_SkuDetails skuDetails)
            {
                built.SkuDetails = skuDetails;
            }

            public AN_BillingFlowParams Build()
            {
                return built;
            }
        }
    }

    public class AN_BillingClient
    {
        public enum SkuType
        {
            INAPP
        }

        // Error codes of Play billing that this stand-in answers with.
        private const int USER_CANCELED = 1;
        private const int ITEM_NOT_OWNED = 8;

        // The sku of every billing flow launched, and every purchase consumed, in order.
        public static readonly List<string> StandInFlows = new List<string>();
        public static readonly List<AN_Purchase> StandInConsumed = new List<AN_Purchase>();

        // Purchases owned and not yet consumed; QueryPurchases answers these.
        public static readonly List<AN_Purchase> StandInOwned = new List<AN_Purchase>();

        // The client built last; its listener hears of completed purchases.
        private static AN_BillingClient latest;
        private static int purchaseCount;

        private AN_iPurchasesUpdatedListener listener;

        public static Builder NewBuilder()
        {
            return new Builder();
        }

        public class Builder
        {
            private readonly AN_BillingClient built = new AN_BillingClient();

            public void SetListener(AN_iPurchasesUpdatedListener listener)
            {
                built.listener = listener;
            }

            public AN_BillingClient Build()
            {
                latest = built;
                return built;
            }
        }

        // The only way a purchase succeeds: a test tells the latest client's listener that the sku was bought.
        public static AN_Purchase StandInCompletePurchase(string sku)
        {
            purchaseCount++;
            AN_Purchase purchase = new AN_Purchase();
            purchase.Sku = sku;
            purchase.PurchaseToken = "stand-in-token-" + purchaseCount;
            purchase.PurchaseState = AN_Purchase.State.Purchased;
            StandInOwned.Add(purchase);
            if (latest != null && latest.listener != null)
            {
                latest.listener.OnPurchasesUpdated(new SA_Result(), new List<AN_Purchase> { purchase });
            }
            return purchase;
        }

        // The service answers on the main thread a frame later, as Play billing does, not during the call.
        public void StartConnection(AN_iBillingClientStateListener stateListener)
        {
            new UnityEngine.GameObject("AN_BillingConnection").AddComponent<AN_Answer>().Run = () => stateListener.OnBillingSetupFinished(new SA_Result());
        }

        class AN_Answer : UnityEngine.MonoBehaviour
        {
            public System.Action Run;

            void Update()
            {
                Destroy(gameObject);
                Run();
            }
        }

        /// <summary>
        /// The sku type is ignored here, so every owned purchase that is not yet consumed is
        /// listed. The library lists only purchases of the type asked for.
        /// </summary>
        public AN_Purchase.PurchasesResult QueryPurchases(SkuType type)
        {
            return new AN_Purchase.PurchasesResult(new List<AN_Purchase>(StandInOwned));
        }

        /// <summary>
        /// This answers before it returns, where Play billing answers later. A sku missing from the
        /// settings' products still gets details here, titled with the sku and with an empty price.
        /// Play leaves unknown skus out of the list.
        /// </summary>
        public void QuerySkuDetailsAsync(AN_SkuDetailsParams skuParams, AN_iSkuDetailsResponseListener responseListener)
        {
            List<AN_SkuDetails> details = new List<AN_SkuDetails>();
            foreach (string sku in skuParams.Skus)
            {
                AN_SkuDetails found = AN_Settings.Instance.InAppProducts.Find(p => p.Sku == sku);
                details.Add(found ?? new AN_SkuDetails(sku));
            }
            responseListener.OnSkuDetailsResponse(new SA_Result(), details);
        }

        // The player leaves the payment sheet without paying.
        public void LaunchBillingFlow(AN_BillingFlowParams flowParams)
        {
            StandInFlows.Add(flowParams.SkuDetails.Sku);
            UnityEngine.Host.Print("billing", "flow for " + flowParams.SkuDetails.Sku + " -> not paid, user canceled");
            if (listener != null)
            {
                listener.OnPurchasesUpdated(new SA_Result(new SA_Error(USER_CANCELED, "User canceled")), new List<AN_Purchase>());
            }
        }

        /// <summary>
        /// The listener hears back before this returns, where Play billing answers later.
        /// </summary>
        public void ConsumeAsync(AN_ConsumeParams consumeParams, AN_iConsumeResponseListener responseListener)
        {
            AN_Purchase purchase = StandInOwned.Find(p => p.PurchaseToken == consumeParams.PurchaseToken);
            if (purchase == null)
            {
                responseListener.OnConsumeResponse(new SA_Result(new SA_Error(ITEM_NOT_OWNED, "Item not owned")), consumeParams.PurchaseToken);
                return;
            }
            StandInOwned.Remove(purchase);
            StandInConsumed.Add(purchase);
            responseListener.OnConsumeResponse(new SA_Result(), purchase.PurchaseToken);
        }
    }
}
