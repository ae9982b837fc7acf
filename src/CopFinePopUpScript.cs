/*
 * A pop-up that offers three ways to settle a police fine: cash, a stored credit card, or a
 * one-day unlimited wallet. Each path that settles the fine sets Game.isMoving to false and closes
 * the pop-up. When cash or card falls short, the pop-up stays open and the low-funds pop-up shows
 * the missing amount.
 */
using UnityEngine;

public class CopFinePopUpScript : MonoBehaviour {

    public GameObject lockImageCreditCard;
    public GameObject lockImageOneDayUnlimited;

    // Use this for initialization
    void Start () {
		
	}

    public void OnCloseButton()
    {
        Game.isMoving = false;
        int amountShortage=TaxiCarScript.instance.PayFineToCopCash();
        if (amountShortage == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            GameUIController.instance.ShowLowFundPopUp(amountShortage);
        }
    }

    /// <summary>
    /// Each time the pop-up opens, the lock icons are hidden for options the user already has: a
    /// stored card, or a wallet bought on a day-of-month equal to today's.
    /// </summary>
    private void OnEnable()
    {
        if (UserDetails.instance.CardDetails.IsAvailable)
        {
            lockImageCreditCard.SetActive(false);
        }
        if (UserDetails.instance.unlimitedWalletPurchaseDay == System.DateTime.Now.Day)
        {//if it is same day unlimitedWalletPurchased
            lockImageOneDayUnlimited.SetActive(false);
        }
    }

    public void CreditCardPayment()
    {
        if (!UserDetails.instance.CardDetails.IsAvailable)//if card is not availabble in Database you have to buy from store
        {
            Game.Logging("Buy CreditCard from Store");
        }
        else//card is already purchased. you have to just pay the fine from credit card
        {
            Game.isMoving = false;
            int amountShortage = TaxiCarScript.instance.PayFineToCopCCard();
            if (amountShortage == 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                GameUIController.instance.ShowLowFundPopUp(amountShortage);
            }
        }
    }

    public void PaymentThroughOneDayUnlimitedWallet()
    {
        Game.Logging("value of Current Day" + System.DateTime.Now.Day);
        Game.Logging("value of Data value" + UserDetails.instance.unlimitedWalletPurchaseDay);
        // Without a wallet for today this only logs. With one, the pop-up closes and nothing is
        // charged.
        if (UserDetails.instance.unlimitedWalletPurchaseDay != System.DateTime.Now.Day)
        {
            Game.Logging("Buy One Day Unlimited Wallet");
        }
        else
        {
            Game.isMoving = false;
            gameObject.SetActive(false);
        }
    }
}
