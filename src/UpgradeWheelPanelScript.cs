/*
 * Runs the wheel-upgrade panel for the car selected in the garage showcase. On enable it records
 * an event and loads that car's garage entry and wheel prices into six cost labels. It then marks
 * the fitted tyre by checking its toggle and disabling its pay button. Each buy handler checks the
 * balance, deducts the price and pushes the new balance to the server. It then sets the car's tyre
 * and saves the car through the showcase. The Show handlers only preview a tyre, and disabling the
 * panel restores the car image and clears the toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;




public class UpgradeWheelPanelScript : MonoBehaviour {

    ToggleGroup wheelToggleGroup;
    /// <summary>
    /// Parallel arrays indexed by tyre slot 0 to 5; costs needs six entries, and
    /// wheelsToggleButtons must be at least as long as payButtons because it is indexed with
    /// payButtons' indices.
    /// </summary>
    public Text[] costs;
    public Button[] payButtons;
    public Toggle[] wheelsToggleButtons;



    public UpgradeGarageShowcaseScript upgradeGarageShowcaseScript;
    /// <summary>
    /// Set by UpdateWheelPrice and read by every buy handler, so the handlers depend on OnEnable
    /// having run first.
    /// </summary>
    WheelPriceInfo wpi;
    CarInfoScript cis;
    public NotEnoughMoneyScript nemscript;

    void Start()
    {
        
    }

    void OnEnable()
    {
        // Records the panel-open event before prices are loaded.
        GameServiceManager.instance.UpdateEvent("YOUR_WHEEL_PANEL_EVENT_ID");
        UpdateWheelPrice();
    }

    void OnDisable()
    {
        // Puts the showcase car image back for the current index, undoing any preview from the
        // Show handlers, before the toggles are cleared.
        upgradeGarageShowcaseScript.ResetVisualInCarImageManager(upgradeGarageShowcaseScript.CurrentIndex);
        ResetToggles();
    }


    void ResetToggles()
    {
        for (int i = 0; i < wheelsToggleButtons.Length; i++)
        {
            wheelsToggleButtons[i].isOn = false;
        }
    }

    /// <summary>
    /// Looks up the car's entry from the showcase's current index and fetches its prices by the
    /// car's Model_id.
    /// </summary>
    public void UpdateWheelPrice()
    {
        int CurrentCarIndex = upgradeGarageShowcaseScript.CurrentIndex;
        cis = MyGarageManager.instance.CarsInGarage[CurrentCarIndex];

        wpi = MyWheelUpgradePriceManager.instance.GetWheelPriceInfo(cis.Model_id);

        costs[0].text = wpi.Tyre1Price.ToString();
        costs[1].text = wpi.Tyre2Price.ToString();
        costs[2].text = wpi.Tyre3Price.ToString();
        costs[3].text = wpi.Tyre4Price.ToString();
        costs[4].text = wpi.Tyre5Price.ToString();
        costs[5].text = wpi.Tyre6Price.ToString();

        // The tyre id is cast to int and used directly as the slot index. The buy handlers pass 0
        // for Type1 through 5 for Type6 to the same method.
        EnablePayButtonsExcept((int) cis.Current_tyre_id);

    }

    /// <summary>
    /// For example, index 2 makes buttons 0, 1, 3, 4 and 5 interactable and turns their toggles
    /// off, while slot 2's toggle is turned on and its button disabled. An index outside
    /// 0..Length-1 leaves every button enabled and every toggle off.
    /// </summary>
    void EnablePayButtonsExcept(int index)
    {
        for (int i = 0; i < payButtons.Length; i++)
        {
            if (i != index)
            {
                payButtons[i].interactable = true;
                wheelsToggleButtons[i].isOn = false;
            }
            else
            {
                wheelsToggleButtons[i].isOn = true;
                payButtons[i].interactable = false;
            }
        }
    }

    public void BuyWheelType1()
    {
        // The >= check allows a purchase that spends the exact balance, leaving zero.
        if (UserDetails.instance.Balance >= wpi.Tyre1Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_WHEEL_BOUGHT_EVENT_ID");

            // The balance is deducted locally first, so the leaderboard and server both receive
            // the post-purchase value. For example, a balance of 500 and a price of 300 sends 200.
            UserDetails.instance.Balance -= wpi.Tyre1Price;

            // Submit score to External LeaderBoardByID
            if (GameServiceManager.instance.isSignedIn())
            {
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            }
            // Runs whether or not the player is signed in; only the leaderboard submission depends
            // on sign-in.
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);


            // Writes the tyre onto the garage entry held in cis, then refreshes the buttons to
            // lock slot 0 and saves the car.
            cis.Current_tyre_id = TyreID.Type1;
            EnablePayButtonsExcept(0);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
            
        }
        else
        {        
            // Without enough balance, nothing is deducted or changed. Instead the not-enough-money
            // panel is shown.
            nemscript.gameObject.SetActive(true);
            nemscript.SetStack(null, false);
            Game.Logging("ShowMessage not enough money");
        }
    }

    public void BuyWheelType2()
    {
        // Same flow as BuyWheelType1, using Tyre2Price and slot 1.
        if (UserDetails.instance.Balance >= wpi.Tyre2Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_WHEEL_BOUGHT_EVENT_ID");

            UserDetails.instance.Balance -= wpi.Tyre2Price;

            // Submit score to External LeaderBoardByID
            if (GameServiceManager.instance.isSignedIn())
            {
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            }
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);

            cis.Current_tyre_id = TyreID.Type2;
            EnablePayButtonsExcept(1);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();

        }
        else
        {
            nemscript.gameObject.SetActive(true);
            nemscript.SetStack(null, false);
            Game.Logging("ShowMessage not enough money");
        }
    }

    public void BuyWheelType3()
    {
        // Same flow as BuyWheelType1, using Tyre3Price and slot 2.
        if (UserDetails.instance.Balance >= wpi.Tyre3Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_WHEEL_BOUGHT_EVENT_ID");

            UserDetails.instance.Balance -= wpi.Tyre3Price;

            // Submit score to External LeaderBoardByID
            if (GameServiceManager.instance.isSignedIn())
            {
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            }
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);

            cis.Current_tyre_id = TyreID.Type3;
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

    public void BuyWheelType4()
    {
        // Same flow as BuyWheelType1, using Tyre4Price and slot 3.
        if (UserDetails.instance.Balance >= wpi.Tyre4Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_WHEEL_BOUGHT_EVENT_ID");

            UserDetails.instance.Balance -= wpi.Tyre4Price;

            // Submit score to External LeaderBoardByID
            if (GameServiceManager.instance.isSignedIn())
            {
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            }
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);

            cis.Current_tyre_id = TyreID.Type4;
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

    public void BuyWheelType5()
    {
        // Same flow as BuyWheelType1, using Tyre5Price and slot 4.
        if (UserDetails.instance.Balance >= wpi.Tyre5Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_WHEEL_BOUGHT_EVENT_ID");

            UserDetails.instance.Balance -= wpi.Tyre5Price;

            // Submit score to External LeaderBoardByID
            if (GameServiceManager.instance.isSignedIn())
            {
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            }
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);

            cis.Current_tyre_id = TyreID.Type5;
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

    public void BuyWheelType6()
    {
        // Same flow as BuyWheelType1, using Tyre6Price and slot 5.
        if (UserDetails.instance.Balance >= wpi.Tyre6Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_WHEEL_BOUGHT_EVENT_ID");

            UserDetails.instance.Balance -= wpi.Tyre6Price;
            
            // Submit score to External LeaderBoardByID
            if (GameServiceManager.instance.isSignedIn())
            {
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            }
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);

            // The slot index 5 passed next must match Type6 so the bought tyre's button is the one
            // disabled.
            cis.Current_tyre_id = TyreID.Type6;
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

    /// <summary>
    /// Changes only the displayed tyre on the car image, without buying or saving. OnDisable
    /// reverts it to the car's stored look.
    /// </summary>
    public void ShowWheelType1()
    {
        CarImageManager.instance.UpdateTyre(TyreID.Type1);
    }
    public void ShowWheelType2()
    {
        CarImageManager.instance.UpdateTyre(TyreID.Type2);
    }
    public void ShowWheelType3()
    {
        CarImageManager.instance.UpdateTyre(TyreID.Type3);
    }
    public void ShowWheelType4()
    {
        CarImageManager.instance.UpdateTyre(TyreID.Type4);
    }
    public void ShowWheelType5()
    {
        CarImageManager.instance.UpdateTyre(TyreID.Type5);
    }
    public void ShowWheelType6()
    {
        CarImageManager.instance.UpdateTyre(TyreID.Type6);
    }
   
}
