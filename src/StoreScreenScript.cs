/*
 * Runs an Android in-app store screen. It connects the billing client through InAppManager, loads
 * owned purchases and the SKU details for the seven StoreItem products, shows a description popup
 * for the item the player taps, and launches the billing flow for that item. Connection and
 * store-state events both rebuild the product data; any purchase already owned is consumed, and
 * each successful consume triggers another rebuild. Completed purchases arrive through the
 * purchase-state event, where each SKU grants its reward through UserDetails, reports to
 * GameServiceManager and is consumed. The selected item is shared by the click handlers, the popup
 * and BuyButton, so a click handler must run before Buy.
 */
using System.Collections.Generic;
using SA.Foundation.Templates;
using UnityEngine;
using UnityEngine.UI;
using SA.Android;
using SA.Android.Vending.BillingClient;

/// <summary>
/// Registered as its own listener for SKU-detail and consume responses, so both asynchronous
/// billing calls report back into this instance.
/// </summary>
public class StoreScreenScript : MonoBehaviour, AN_iSkuDetailsResponseListener, AN_iConsumeResponseListener
{
    /// <summary>
    /// Label for the player's balance; Update rewrites it every frame.
    /// </summary>
    public Text balanceAmt;
    public GameObject cashTruck;
    public GameObject treasureBox;
    public GameObject pigiBank;
    public GameObject creditCard;
    public GameObject oneDayUWallet;
    public GameObject insurance;
    public GameObject upgradeLimit;

    /// <summary>
    /// Loaded product details, one field per store item. Each stays null until OnSkuDetailsResponse
    /// receives that SKU, and BuyButton will not buy an item whose details are still null.
    /// </summary>
    private AN_SkuDetails cashTruck_SkuDetails;
    private AN_SkuDetails treasureBox_SkuDetails;
    private AN_SkuDetails pigiBank_SkuDetails;
    private AN_SkuDetails creditCard_SkuDetails;
    private AN_SkuDetails oneDayUWallet_SkuDetails;
    private AN_SkuDetails insurance_SkuDetails;
    private AN_SkuDetails upgradeLimit_SkuDetails;
    public GameObject descriptionPanel;
    public Text msgText;
    public Text headingText;
    /// <summary>
    /// Item chosen by the last click handler. ShowDescriptionPopup reads it for the popup text and
    /// BuyButton reads it for the product to buy.
    /// </summary>
    StoreItem selectedStoreItem;

    public Button buyButton;
    public Button closeButton;
    public Button cancelButton;
    /// <summary>
    /// Set in Awake to the latest instance. OnProcessingPurchasedProduct shows the success message
    /// through it.
    /// </summary>
    public static StoreScreenScript instance;
    
    private InAppManager inAppManager;
    /// <summary>
    /// Screen that opened the store, recorded by SetStack and re-shown by CloseButton.
    /// </summary>
    private GameObject referenceOfPreviousScreen;
    /// <summary>
    /// Purchases the billing client reports as owned, refilled on each BuildProductsUI.
    /// IsProductPurchased searches it for the token to consume.
    /// </summary>
    private List<AN_Purchase> m_Purchases                     = new List<AN_Purchase>();
    
    void Awake()
    {
        instance = this;
        inAppManager = InAppManager.Instance;
            
        // The connection starts here, and once the manager reports it, OnConnectedToServer loads
        // the products.
        inAppManager.Connect();
            
        inAppManager.OnStoreStateUpdated         += BuildProductsUI;
        inAppManager.OnPurchaseStateUpdated      += OnProcessingPurchasedProduct;
        inAppManager.OnConnected      += OnConnectedToServer;
    }

    void OnEnable()
    {
        // Reports a store-opened event each time the screen becomes active.
        GameServiceManager.instance.UpdateEvent(Game.OPEN_STORE);
    }

    private void OnConnectedToServer()
    {
        Game.Logging("GEt the Connected call ....");
        BuildProductsUI();
    }

    private void OnDestroy()
    {
        // Removes all three handlers so the manager stops calling into a destroyed screen.
        inAppManager.OnPurchaseStateUpdated -= OnProcessingPurchasedProduct;
        inAppManager.OnStoreStateUpdated    -= BuildProductsUI;
        inAppManager.OnConnected      -= OnConnectedToServer;
    }


    /// <summary>
    /// Rebuilds the product data in two steps: a synchronous query of owned in-app purchases into
    /// m_Purchases, then an asynchronous request for the details of all seven products, answered in
    /// OnSkuDetailsResponse. m_Purchases is cleared first, so a failed query leaves it empty and
    /// nothing is consumed in that round.
    /// </summary>
    private void BuildProductsUI()
    {
        m_Purchases.Clear();

        AN_Purchase.PurchasesResult result = inAppManager.m_BillingClient.QueryPurchases(AN_BillingClient.SkuType.INAPP);
        if (result.IsSucceeded)
        {
            Game.Logging("succeed " + result.IsSucceeded);
            m_Purchases.AddRange(result.Purchases);
        }
        else
        {
            Game.Logging("Failed in Query Purchases");
        }




        //Then you can load a product SKU details. Use AN_SkuDetailsParams.Builder to build your params.
        AN_SkuDetailsParams.Builder builder = AN_SkuDetailsParams.NewBuilder();
        builder.SetType(AN_BillingClient.SkuType.INAPP);
        // Product IDs are the StoreItem member names, and OnSkuDetailsResponse parses each
        // returned SKU back with Enum.Parse, so the enum names must match the store's product IDs
        // exactly.
        List<string> prodectIDs = new List<string>();
        prodectIDs.Add(StoreItem.com_taxitaxi_cashtruck.ToString());
        prodectIDs.Add(StoreItem.com_taxitaxi_creditcard.ToString());
        prodectIDs.Add(StoreItem.com_taxitaxi_insurance.ToString());
        prodectIDs.Add(StoreItem.com_taxitaxi_onedayunlimitedwallet.ToString());
        prodectIDs.Add(StoreItem.com_taxitaxi_piggybank.ToString());
        prodectIDs.Add(StoreItem.com_taxitaxi_treasurebox.ToString());
        prodectIDs.Add(StoreItem.com_taxitaxi_upgradelimit.ToString());

        builder.SetSkusList(prodectIDs);
        inAppManager.m_BillingClient.QuerySkuDetailsAsync(builder.Build(), this);
    }



    /// <summary>
    /// Stores each returned SKU's details in its matching field, then consumes the SKU if it is
    /// already owned. A failed result is only logged, and any details loaded earlier stay in place.
    /// </summary>
    public void OnSkuDetailsResponse(SA_Result billingResult, List<AN_SkuDetails> skuDetailsList)
    {
        Game.Logging("OnSkuDetailsResponse IsSucceeded: " + billingResult.IsSucceeded);
        if (billingResult.IsSucceeded)
        {

            Game.Logging("Loaded " + skuDetailsList.Count + " products");
            foreach (AN_SkuDetails skuDetails in skuDetailsList)
            {
                Game.Logging("--------------------->");

                PrintSku(skuDetails);

                // Enum.Parse throws if a returned SKU is not a StoreItem name, and that stops the
                // loop for the remaining products.
                StoreItem storeItem = (StoreItem)System.Enum.Parse(typeof(StoreItem), skuDetails.Sku);

                if (storeItem == StoreItem.com_taxitaxi_cashtruck)
                {
                    cashTruck_SkuDetails = skuDetails;
                }
                else if (storeItem == StoreItem.com_taxitaxi_treasurebox)
                {
                    treasureBox_SkuDetails = skuDetails;
                }
                else if (storeItem == StoreItem.com_taxitaxi_piggybank)
                {
                    pigiBank_SkuDetails = skuDetails;
                }

                else if (storeItem == StoreItem.com_taxitaxi_creditcard)
                {
                    creditCard_SkuDetails = skuDetails;
                }
                else if (storeItem == StoreItem.com_taxitaxi_onedayunlimitedwallet)
                {
                    oneDayUWallet_SkuDetails = skuDetails;
                }
                else if (storeItem == StoreItem.com_taxitaxi_insurance)
                {
                    insurance_SkuDetails = skuDetails;
                }

                else if (storeItem == StoreItem.com_taxitaxi_upgradelimit)
                {
                    upgradeLimit_SkuDetails = skuDetails;
                }





                // Owned items are consumed so they can be bought again. A successful consume
                // rebuilds the product data, and this repeats until no owned purchases remain.
                AN_Purchase purchase = IsProductPurchased(skuDetails);
                if (purchase != null)
                {
                    //If production already purchased you can consume it or buy again;
                    AN_ConsumeParams.Builder builder = AN_ConsumeParams.NewBuilder();
                    builder.SetPurchaseToken(purchase.PurchaseToken);
                    inAppManager.m_BillingClient.ConsumeAsync(builder.Build(), this);
                }

            }
        }

        
    }


    /// <summary>
    /// Callback for every ConsumeAsync from this screen. Success re-runs BuildProductsUI so
    /// m_Purchases no longer holds the consumed purchase; failure shows the billing error.
    /// </summary>
    public void OnConsumeResponse(SA_iResult billingResult, string purchaseToken)
    {
        if (billingResult.IsSucceeded)
        {
            BuildProductsUI();
        }
        else
        {
            InAppManager.ShowErrorMessage(billingResult.Error);
        }


    }

    /// <summary>
    /// Returns the first owned purchase whose SKU equals the given product's SKU, or null when none
    /// matches or m_Purchases is empty. It reads skuDetails.Sku, so the details passed in must be
    /// non-null.
    /// </summary>
    private AN_Purchase IsProductPurchased(AN_SkuDetails skuDetails)
    {

        foreach (AN_Purchase purchase in m_Purchases)
        {
            if (purchase.Sku.Equals(skuDetails.Sku))
            {
                return purchase;
            }
        }
        return null;
    }



    /// <summary>
    /// Writes every detail field of one product to the game log, including the raw JSON.
    /// </summary>
    private void PrintSku(AN_SkuDetails skuDetails)
    {
        Game.Logging("skuDetails.Sku: " + skuDetails.Sku);
        Game.Logging("skuDetails.Price: " + skuDetails.Price);
        Game.Logging("skuDetails.Title: " + skuDetails.Title);
        Game.Logging("skuDetails.Description: " + skuDetails.Description);
        Game.Logging("skuDetails.FreeTrialPeriod: " + skuDetails.FreeTrialPeriod);
        Game.Logging("skuDetails.IconUrl: " + skuDetails.IconUrl);
        Game.Logging("skuDetails.IntroductoryPrice: " + skuDetails.IntroductoryPrice);
        Game.Logging("skuDetails.IntroductoryPriceAmountMicros: " + skuDetails.IntroductoryPriceAmountMicros);
        Game.Logging("skuDetails.IntroductoryPriceCycles: " + skuDetails.IntroductoryPriceCycles);
        Game.Logging("skuDetails.IntroductoryPricePeriod: " + skuDetails.IntroductoryPricePeriod);
        Game.Logging("skuDetails.OriginalPrice: " + skuDetails.OriginalPrice);
        Game.Logging("skuDetails.OriginalPriceAmountMicros: " + skuDetails.OriginalPriceAmountMicros);
        Game.Logging("skuDetails.PriceAmountMicros: " + skuDetails.PriceAmountMicros);
        Game.Logging("skuDetails.PriceCurrencyCode: " + skuDetails.PriceCurrencyCode);
        Game.Logging("skuDetails.SubscriptionPeriod: " + skuDetails.SubscriptionPeriod);
        Game.Logging("skuDetails.IsRewarded: " + skuDetails.IsRewarded);
        Game.Logging("skuDetails.OriginalJson: " + skuDetails.OriginalJson);
    }

    void OnDisable()
    {
    }
    /// <summary>
    /// Starts the billing flow for the selected item only when its details have arrived; otherwise
    /// nothing happens and no message is shown.
    /// </summary>
    public void BuyButton()
    {
        if (selectedStoreItem == StoreItem.com_taxitaxi_cashtruck && cashTruck_SkuDetails != null)
        {
            purchase(cashTruck_SkuDetails);
        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_treasurebox && treasureBox_SkuDetails != null)
        {
            purchase(treasureBox_SkuDetails);
        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_piggybank && pigiBank_SkuDetails != null)
        {
            purchase(pigiBank_SkuDetails);
        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_creditcard && creditCard_SkuDetails != null)
        {
            purchase(creditCard_SkuDetails);
        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_onedayunlimitedwallet && oneDayUWallet_SkuDetails != null)
        {
            purchase(oneDayUWallet_SkuDetails);
        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_insurance && insurance_SkuDetails != null)
        {
            purchase(insurance_SkuDetails);
        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_upgradelimit && upgradeLimit_SkuDetails != null)
        {
            purchase(upgradeLimit_SkuDetails);
        }
    }

    /// <summary>
    /// Copies the balance into the label every frame, so rewards added after a purchase appear
    /// without any further call.
    /// </summary>
    void Update()
    {
        if (balanceAmt != null && UserDetails.instance != null)
        {
            balanceAmt.text = UserDetails.instance.Balance.ToString();
        }
    }

    /// <summary>
    /// Each click handler records its item and opens the popup, and BuyButton then acts on that
    /// item.
    /// </summary>
    public void CashTruckClick()
    {
        selectedStoreItem = StoreItem.com_taxitaxi_cashtruck;
        ShowDescriptionPopup();
    }
    public void TreasureBoxClick()
    {
        selectedStoreItem = StoreItem.com_taxitaxi_treasurebox;
        ShowDescriptionPopup();
    }
    public void PigyBankClick()
    {
        selectedStoreItem = StoreItem.com_taxitaxi_piggybank;
        ShowDescriptionPopup();
    }
    public void CreditCardClick()
    {
        selectedStoreItem = StoreItem.com_taxitaxi_creditcard;
        ShowDescriptionPopup(); 
    }
    public void OneDayWalletClicked()
    {
          selectedStoreItem = StoreItem.com_taxitaxi_onedayunlimitedwallet;
        ShowDescriptionPopup();
    }
    public void InsuranceClicked()
    {
        selectedStoreItem = StoreItem.com_taxitaxi_insurance;
        ShowDescriptionPopup();
    }
    public void UpgradeCCardLimitClicked()
    {
        selectedStoreItem = StoreItem.com_taxitaxi_upgradelimit;
        ShowDescriptionPopup();
    }
    /// <summary>
    /// Replaces the popup text once purchase rewards have been applied, leaving only the close
    /// button visible.
    /// </summary>
    public void SuccessFullMessage()
    {
        buyButton.gameObject.SetActive(false);
        closeButton.gameObject.SetActive(false);
        cancelButton.gameObject.SetActive(false);
        int flag = 1;
        msgText.fontSize = 35;
        msgText.text = "\n Successfully Purchased";

        if (flag == 1)
        {
            closeButton.gameObject.SetActive(true);
        }
        else
        {
            buyButton.gameObject.SetActive(true);
            cancelButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the popup heading and text for the selected item and picks its buttons. Flag 0 offers
    /// Buy and Cancel; flag 1 means the item cannot be bought right now, so only Close is shown.
    /// </summary>
    void ShowDescriptionPopup()
    {
        descriptionPanel.SetActive(true);

        buyButton.gameObject.SetActive(false);
        closeButton.gameObject.SetActive(false);
        cancelButton.gameObject.SetActive(false);
        int flag = 0;
        if (selectedStoreItem == StoreItem.com_taxitaxi_cashtruck)
        {
            headingText.text = "Cash Truck";
            msgText.text = "It  will give you " + Game.cashTruckAmt + "(Game Currency)\n @ $2.99  only";
        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_treasurebox)
        {
            headingText.text = "Treasure Box";
            msgText.text = "It  will give you " + Game.treasureBoxAmt + "(Game Currency)\n @ $1.99  only";
        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_piggybank)
        {
            headingText.text = "Piggy Bank";
            msgText.text = "It will give you " + Game.pigiBankAmt + "(Game Currency)\n @ $0.99  only";
        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_creditcard)
        {
            headingText.text = "Credit Card";
            // The card is offered only once; an active card switches the popup to close-only.
            if (UserDetails.instance.CardDetails.IsAvailable == true)
            {
                flag = 1;
                msgText.text = "You   already  Purchased  !!!";
                
            }
            else
            {
                msgText.text = "It give  30000  limit to  spend and \npayback @ $1.99  only";
            }
        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_onedayunlimitedwallet)
        {
            headingText.text = "One Day Unlimited Wallet";
            // Only the day of the month is compared: for example, a stored 14 matches whenever
            // today's Day is 14.
            if (UserDetails.instance.unlimitedWalletPurchaseDay == System.DateTime.Now.Day)
            {
                
                    flag = 1;
                    msgText.text = "You   already  Purchased  !!!";
               
            }
            else
            {
                msgText.fontSize = 25;
                msgText.text = "It give  unlimited  expense  payment\n for  a  day.But not applicable  on \nShowroom  and  Upgrade\n @ $3.99  only";
            }
        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_insurance)
        {
            headingText.text = "Insurance";
            // Three cases: active and unexpired shows the renew date with Close only; held but
            // expired offers renewal; never bought offers the first purchase.
            if (UserDetails.instance.InsuranceDetails.IsAvailable == true && UserDetails.instance.InsuranceDetails.IsExpired == false)
            {
                flag = 1;
                    System.DateTime endDate = UserDetails.instance.InsuranceDetails.EndDate;
                    // Builds day/month/year with day and month padded to two digits; for example,
                    // day 5 and month 3 give 05/03/ followed by the year.
                    string str = (endDate.Day < 10 ? "0" + endDate.Day.ToString() : endDate.Day.ToString()) + "/" + (endDate.Month < 10 ? "0" + endDate.Month.ToString() : endDate.Month.ToString()) + "/" + endDate.Year;
                    msgText.text = "Your Insurance is active.!!!\n Renew  Date: " + str;
            }
            else if (UserDetails.instance.InsuranceDetails.IsAvailable == true && UserDetails.instance.InsuranceDetails.IsExpired == true)
            {
                msgText.text = "Renew Your Insurace @ $4.99  only";
            }
            else if (UserDetails.instance.InsuranceDetails.IsAvailable == false)
            {
                msgText.text = "It  will cover  all  payment  at  Auto Repair\n Center  for  Next Five  Days\n @ $4.99  only";
            }

        }
        else if (selectedStoreItem == StoreItem.com_taxitaxi_upgradelimit)
        {
            headingText.text = "Upgrade Credit Card Limit";
            // The limit upgrade needs a credit card; without one, the popup only says so and
            // offers Close.
            if (UserDetails.instance.CardDetails.IsAvailable == true)
            {
                msgText.text = "It  will increase  creditcard   limit \n by $30000(Game Currency)\n @ $0.99  only";
            }
            else
            {
                flag = 1;
                msgText.text = "Please Buy credit card \nto avail this feature!!!";
            }
        }
        if (flag == 1)
        {
            closeButton.gameObject.SetActive(true);
        }
        else
        {
            buyButton.gameObject.SetActive(true);
            cancelButton.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// Shows the store and records the screen that opened it, for CloseButton to return to.
    /// </summary>
    public void SetStack(GameObject referenceOfScreenOpenThisScreen)
    {
        this.gameObject.SetActive(true);
        referenceOfPreviousScreen = referenceOfScreenOpenThisScreen;
    }

    /// <summary>
    /// Re-shows the opening screen if one was recorded; this method does not change the store
    /// screen's own active state.
    /// </summary>
    public void CloseButton()
    {
        if (referenceOfPreviousScreen != null)
        {
            referenceOfPreviousScreen.SetActive(true);
        }
    }

    /// <summary>
    /// Launches the platform purchase dialog for the given product. The outcome comes back through
    /// the purchase-state event handled by OnProcessingPurchasedProduct.
    /// </summary>
    public void purchase(AN_SkuDetails SKU)
    {
        
        Game.Logging("SKU " + SKU);

        AN_BillingFlowParams.Builder builder = AN_BillingFlowParams.NewBuilder();
       
        builder.SetSkuDetails(SKU);
        inAppManager.m_BillingClient.LaunchBillingFlow(builder.Build());

    }

    /// <summary>
    /// Consumes the product only if m_Purchases holds an owned purchase for it; otherwise it does
    /// nothing. The result arrives in OnConsumeResponse.
    /// </summary>
    public void consume(AN_SkuDetails SKU)
    {
        AN_Purchase purchase = IsProductPurchased(SKU);
        if (purchase != null)
        {
            //If production already purchased you can consume it or buy again;
            AN_ConsumeParams.Builder builder = AN_ConsumeParams.NewBuilder();
            builder.SetPurchaseToken(purchase.PurchaseToken);
            inAppManager.m_BillingClient.ConsumeAsync(builder.Build(), this);
        }
    }

    /// <summary>
    /// Looks up a SKU among the products configured in AN_Settings rather than among the details
    /// loaded from the store, and returns null when it is not found.
    /// </summary>
    public static AN_SkuDetails GetSkuDetails(string sku)
    {
        AN_Settings settings = AN_Settings.Instance;
        foreach (AN_SkuDetails skuDetails in settings.InAppProducts)
        {
            if (skuDetails.Sku.Equals(sku))
            {
                return skuDetails;
            }


        }
        return null;
    }

    /// <summary>
    /// Applies each completed purchase. The currency packs add their amount to the balance and send
    /// it to the server and the wealth leaderboard, the other items activate their feature, and
    /// players who are signed out are asked to sign in. The success message is shown once after the
    /// loop, even for an empty list.
    /// </summary>
    private void OnProcessingPurchasedProduct(List<AN_Purchase> purchases)
    {
        Game.Logging("Purchasese Count : " + purchases.Count);
        foreach (AN_Purchase purchase in purchases)
        {
            if (purchase.Sku == StoreItem.com_taxitaxi_cashtruck.ToString())
            {
                // consume looks for the token in m_Purchases, which the last BuildProductsUI
                // filled, so a purchase that is not yet in that list is not consumed here.
                consume(cashTruck_SkuDetails);
                UserDetails.instance.Balance += Game.cashTruckAmt;

                Game.Logging("value of balance " + UserDetails.instance.Balance);
                UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);

                if (GameServiceManager.instance.isSignedIn())
                {
                    GameServiceManager.instance.UpdateEvent(Game.PURCHASE_CASH_TRUCK);
                    //--- Update LeaderBoard
                    GameServiceManager.instance.SubmitScoreByLeaderBoardID(Game.WealthAccumulated_LeaderBoard, UserDetails.instance.Balance);
                }
                else
                {
                    GameServiceManager.instance.DoSignIn();
                }

            }
            else if (purchase.Sku == StoreItem.com_taxitaxi_treasurebox.ToString())
            {
                consume(treasureBox_SkuDetails);
                UserDetails.instance.Balance += Game.treasureBoxAmt;
                Game.Logging("value of balance " + UserDetails.instance.Balance);
                UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);

                if (GameServiceManager.instance.isSignedIn())
                {
                    GameServiceManager.instance.UpdateEvent(Game.PURCHASE_TREASURE_BOX);
                    //--- Update LeaderBoard
                    GameServiceManager.instance.SubmitScoreByLeaderBoardID(Game.WealthAccumulated_LeaderBoard, UserDetails.instance.Balance);
                }
                else
                {
                    GameServiceManager.instance.DoSignIn();
                }
            }
            else if (purchase.Sku == StoreItem.com_taxitaxi_piggybank.ToString())
            {
                consume(pigiBank_SkuDetails);
                UserDetails.instance.Balance += Game.pigiBankAmt;
                
                Game.Logging("value of balance " + UserDetails.instance.Balance);
                UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);


                if (GameServiceManager.instance.isSignedIn())
                {
                    GameServiceManager.instance.UpdateEvent(Game.PURCHASE_PIGGY_BANK);
                    //--- Update LeaderBoard
                    GameServiceManager.instance.SubmitScoreByLeaderBoardID(Game.WealthAccumulated_LeaderBoard, UserDetails.instance.Balance);
                }
                else
                {
                    GameServiceManager.instance.DoSignIn();
                }
            }

            else if (purchase.Sku == StoreItem.com_taxitaxi_creditcard.ToString())
            {
                // Activates the card and records the event; unlike the other branches, this one
                // makes no consume call.
                UserDetails.instance.CardDetails.ActivateCreditCard();
                if (GameServiceManager.instance.isSignedIn())
                {
                    GameServiceManager.instance.UpdateEvent(Game.PURCHASE_CREDIT_CARD);
                }
                else
                {
                    GameServiceManager.instance.DoSignIn();
                }
            }
            else if (purchase.Sku == StoreItem.com_taxitaxi_onedayunlimitedwallet.ToString())
            {
                consume(oneDayUWallet_SkuDetails);
                // Stores today's day of the month both on UserDetails and in PlayerPrefs;
                // ShowDescriptionPopup compares the UserDetails value with today to block a second
                // purchase.
                UserDetails.instance.unlimitedWalletPurchaseDay = System.DateTime.Now.Day;
                PlayerPrefs.SetInt("UnlimitedWalletPurchaseDay", System.DateTime.Now.Day);
                if (GameServiceManager.instance.isSignedIn())
                {
                    GameServiceManager.instance.UpdateEvent(Game.PURCHASE_ONE_UNLIMITED_WALLET);
                }
                else
                {
                    GameServiceManager.instance.DoSignIn();
                }

            }
            else if (purchase.Sku == StoreItem.com_taxitaxi_insurance.ToString())
            {
                consume(insurance_SkuDetails);
                UserDetails.instance.InsuranceDetails.ActivateInsurace();
                if (GameServiceManager.instance.isSignedIn())
                {
                    GameServiceManager.instance.UpdateEvent(Game.PURCHASE_INSURANCE);
                }
                else
                {
                    GameServiceManager.instance.DoSignIn();
                }

            }

            else if (purchase.Sku == StoreItem.com_taxitaxi_upgradelimit.ToString())
            {
                consume(upgradeLimit_SkuDetails);
                UserDetails.instance.CardDetails.UpdateLimit();
                if (GameServiceManager.instance.isSignedIn())
                {
                    GameServiceManager.instance.UpdateEvent(Game.PURCHASE_UPDGRADE_CC);
                }
                else
                {
                    GameServiceManager.instance.DoSignIn();
                }
            }




        }
        // Called through the static instance after every purchase in the batch has been applied.
        instance.SuccessFullMessage();
    }
}
