/*
 * Wraps an Android billing client behind one lazily created instance and passes its results on as
 * C# events. Connect builds the client on first use with this object as its purchase listener,
 * then starts the connection with the same object as state listener, so both kinds of callback
 * arrive here. A successful setup raises OnConnected. A successful purchase update with a non-null
 * list raises OnPurchaseStateUpdated and then OnStoreStateUpdated. Failed results are logged as
 * warnings and raise no event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SA.Foundation.Templates;
using SA.Android.Vending.BillingClient;

/// <summary>
/// Holds the billing client and turns its callbacks into the events the store listens to.
/// </summary>
public class InAppManager : AN_iPurchasesUpdatedListener, AN_iBillingClientStateListener
{
    /// <summary>
    /// The class is not a MonoBehaviour, so Instance creates the object with new on first access,
    /// and this static field keeps it for the rest of the run.
    /// </summary>
    private static InAppManager instance;

    public AN_BillingClient m_BillingClient;

    public event Action OnConnected;
    public event Action OnStoreStateUpdated;
    public event Action<List<AN_Purchase>> OnPurchaseStateUpdated;

    public static InAppManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new InAppManager();
            }
            return instance;
        }
    }

    public void Connect()
    {
        if (m_BillingClient == null)
        {
            AN_BillingClient.Builder builder = AN_BillingClient.NewBuilder();
            builder.SetListener(this);
            m_BillingClient = builder.Build();
        }
        // This runs on every call, so calling Connect again reuses the existing client and only
        // starts the connection again.
        m_BillingClient.StartConnection(this);
    }

    public void OnBillingSetupFinished(SA_iResult billingResult)
    {
        if (billingResult.IsSucceeded)
        {
            if (OnConnected != null)
            {
                OnConnected();
            }
        }
        else
        {
            ShowErrorMessage(billingResult.Error);
        }
    }

    public void OnBillingServiceDisconnected()
    {
        // A disconnection is only logged; no event is raised and nothing is reset.
        Game.LoggingWarning("Billing service disconnected");
    }

    public void OnPurchasesUpdated(SA_iResult billingResult, List<AN_Purchase> purchases)
    {
        if (billingResult.IsSucceeded && purchases != null)
        {
            if (OnPurchaseStateUpdated != null)
            {
                // Listeners get the purchase list first, then the bare store-updated signal.
                OnPurchaseStateUpdated(purchases);
            }
            if (OnStoreStateUpdated != null)
            {
                OnStoreStateUpdated();
            }
        }
        else
        {
            ShowErrorMessage(billingResult.Error);
        }
    }

    public static void ShowErrorMessage(SA_Error error)
    {
        Debug.LogWarning("Billing error " + error.Code + ": " + error.Message);
    }
}
