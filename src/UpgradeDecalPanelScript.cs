/*
 * Shows six decal prices for the car selected in the upgrade showcase, previews a decal when its
 * toggle turns on, and buys a decal when the balance covers its price. UpdateDecalPrice runs on
 * enable and again from the showcase when the car changes. It caches the car in cis and its price
 * info in dpi, and the buy methods read those caches. The arrays are zero-based, but
 * EnablePayButtonsExcept takes a one-based slot number, and the buy methods pass 1 to 6. On
 * disable the showcase resets the car image and all decal toggles are cleared.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpgradeDecalPanelScript : MonoBehaviour
{

    ToggleGroup decalToggleGroup;
    /// <summary>
    /// costs[0] to costs[5] take Decal1Price to Decal6Price, so six labels are needed.
    /// </summary>
    public Text[] costs;
    public Button[] payButtons;
    public Toggle[] decalsToggleButtons;
    public UpgradeGarageShowcaseScript upgradeGarageShowcaseScript;
    public NotEnoughMoneyScript nemscript;
    /// <summary>
    /// Cached by UpdateDecalPrice and read by every buy method, so a buy charges the price of the
    /// car loaded at the last refresh.
    /// </summary>
    DecalPriceInfo dpi;
    CarInfoScript cis;
    void Start()
    {

    }

    private void OnEnable()
    {
        // Logs the popup event, then loads the prices and marks the owned decal for the showcase's
        // current car.
        GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_UPGRADE_DECAL_POPUP");
        UpdateDecalPrice();
    }

    private void OnDisable()
    {
        Game.Logging("Decal Panel Disabled ");
        // Decal previews change the car image, so the showcase resets it for its current index
        // before every toggle here is cleared.
        upgradeGarageShowcaseScript.ResetVisualInCarImageManager(upgradeGarageShowcaseScript.CurrentIndex);
        ResetToggles();
    }
    void ResetToggles()
    {
        for(int i = 0; i < decalsToggleButtons.Length; i++)
        {
            decalsToggleButtons[i].isOn = false;
        }
    }
    public void UpdateDecalPrice()
    {
        int i = upgradeGarageShowcaseScript.CurrentIndex;
        // The index comes from the showcase, the car from the garage list, and the price info from
        // that car's model id.
        cis = MyGarageManager.instance.CarsInGarage[i];
        dpi = MyDecalUpgradePriceManager.instance.GetDecalPriceInfo(cis.Model_id);
        costs[0].text = dpi.Decal1Price.ToString();
        costs[1].text = dpi.Decal2Price.ToString();
        costs[2].text = dpi.Decal3Price.ToString();
        costs[3].text = dpi.Decal4Price.ToString();
        costs[4].text = dpi.Decal5Price.ToString();
        costs[5].text = dpi.Decal6Price.ToString();
        // The decal id's integer value goes straight in as a one-based slot number: a value of 3
        // marks the third slot (index 2) as owned, while 0 matches no slot and leaves all six
        // payable with their toggles off.
        EnablePayButtonsExcept((int)cis.Current_decal_id );

    }

    /// <summary>
    /// Marks one slot as owned and the rest as payable by comparing each array index with index-1.
    /// For example, index 1 disables payButtons[0] and turns decalsToggleButtons[0] on. The toggle
    /// array is indexed with the pay-button loop counter, so it must be at least as long as
    /// payButtons.
    /// </summary>
    void EnablePayButtonsExcept(int index)
    {
        for (int i = 0; i < payButtons.Length; i++)
        {
            if (i != index-1)
            {
                payButtons[i].interactable = true;
                decalsToggleButtons[i].isOn = false;
            }
            else
            {

                Game.Logging("GetCall " + i);
				// Setting isOn from code raises the toggle's value-changed event, as a click
				// would.
				decalsToggleButtons[i].isOn = true;
                payButtons[i].interactable = false;
            }

        }
    }

    public void BuyDecalType1()
    {

        // The check uses >=, so an exact balance is enough: balance 250 and price 250 leave 0.
        if (UserDetails.instance.Balance >= dpi.Decal1Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_DECAL");
            // The lowered balance is what goes to the leaderboard, when signed in, and to the
            // server.
            UserDetails.instance.Balance -= dpi.Decal1Price;
            if (GameServiceManager.instance.isSignedIn())
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            // The decal id is set before the slot is re-marked, and the car is saved to the server
            // last.
            cis.Current_decal_id = DecalID.Type1;
            // One-based: passing 1 here marks slot 0.
            EnablePayButtonsExcept(1);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
        }
        else
        {
            // Not enough money leaves the balance and the car unchanged, shows the notice panel,
            // then calls SetStack with null and false.
            nemscript.gameObject.SetActive(true);
            nemscript.SetStack(null, false);
            Game.Logging("ShowMessage not enough money");
        }
    }
    public void BuyDecalType2()
    {
        if (UserDetails.instance.Balance >= dpi.Decal2Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_DECAL");
            UserDetails.instance.Balance -= dpi.Decal2Price;
            if (GameServiceManager.instance.isSignedIn())
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            // Types 2 to 6 repeat these steps with their own price, decal id and one-based slot
            // number 2 to 6.
            cis.Current_decal_id = DecalID.Type2;
            EnablePayButtonsExcept(2);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
        }
        else
        {
            nemscript.gameObject.SetActive(true);
            nemscript.SetStack(null, false);
            Game.Logging("ShowMessage not enough money");
        }
    }
    public void BuyDecalType3()
    {

        if (UserDetails.instance.Balance >= dpi.Decal3Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_DECAL");
            UserDetails.instance.Balance -= dpi.Decal3Price;
            if (GameServiceManager.instance.isSignedIn())
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            cis.Current_decal_id = DecalID.Type3;
            EnablePayButtonsExcept(3);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
        }
        else
        {
            nemscript.gameObject.SetActive(true);
            nemscript.SetStack(null, false);
            Game.Logging("ShowMessage not enough money");
        }
    }
    public void BuyDecalType4()
    {

        if (UserDetails.instance.Balance >= dpi.Decal4Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_DECAL");
            UserDetails.instance.Balance -= dpi.Decal4Price;
            if (GameServiceManager.instance.isSignedIn())
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            cis.Current_decal_id = DecalID.Type4;
            EnablePayButtonsExcept(4);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
        }
        else
        {
            nemscript.gameObject.SetActive(true);
            nemscript.SetStack(null, false);
            Game.Logging("ShowMessage not enough money");
        }
    }
    public void BuyDecalType5()
    {

        if (UserDetails.instance.Balance >= dpi.Decal5Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_DECAL");
            UserDetails.instance.Balance -= dpi.Decal5Price;
            if (GameServiceManager.instance.isSignedIn())
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            cis.Current_decal_id = DecalID.Type5;
            EnablePayButtonsExcept(5);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
        }
        else
        {
            nemscript.gameObject.SetActive(true);
            nemscript.SetStack(null, false);
            Game.Logging("ShowMessage not enough money");
        }
    }
    public void BuyDecalType6()
    {

        if (UserDetails.instance.Balance >= dpi.Decal6Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_DECAL");
            UserDetails.instance.Balance -= dpi.Decal6Price;
            if (GameServiceManager.instance.isSignedIn())
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            cis.Current_decal_id = DecalID.Type6;
            EnablePayButtonsExcept(6);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
        }
        else
        {
            nemscript.gameObject.SetActive(true);
            nemscript.SetStack(null, false);
            Game.Logging("ShowMessage not enough money");
        }
    }

    // show types
    public void ShowDecalType1()
    {
        // Returns early when the toggle is off, so only a toggle being switched on sends a decal
        // to CarImageManager; previews never charge the balance or change cis.
        if (!decalsToggleButtons[0].isOn)
            return;
        Game.Logging("ShowDecalType1 Clicked");
        CarImageManager.instance.UpdateDecal(DecalID.Type1);
    }
    public void ShowDecalType2()
    {
        if (!decalsToggleButtons[1].isOn)
            return;
        Game.Logging("ShowDecalType2");
        CarImageManager.instance.UpdateDecal(DecalID.Type2);
    }
    public void ShowDecalType3()
    {
        if (!decalsToggleButtons[2].isOn)
            return;
        Game.Logging("ShowDecalType3");
        CarImageManager.instance.UpdateDecal(DecalID.Type3);
    }

    public void ShowDecalType4()
    {
        if (!decalsToggleButtons[3].isOn)
            return;
        Game.Logging("ShowDecalType4");
        CarImageManager.instance.UpdateDecal(DecalID.Type4);
    }

    public void ShowDecalType5()
    {
        if (!decalsToggleButtons[4].isOn)
            return;
        Game.Logging("ShowDecalType5");
        CarImageManager.instance.UpdateDecal(DecalID.Type5);
    }
    public void ShowDecalType6()
    {
        if (!decalsToggleButtons[5].isOn)
            return;
        Game.Logging("ShowDecalType6");
        // All six preview methods share this guard and differ only in the toggle index and the
        // decal id.
        CarImageManager.instance.UpdateDecal(DecalID.Type6);
    }
}
