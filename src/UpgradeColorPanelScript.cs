/*
 * Shows the six color prices for the car selected in the upgrade showcase, previews a color when
 * its toggle turns on, and buys a color when the balance covers it. On enable, UpdateColorPrice
 * reads the showcase's current index and caches that car in cis and its price info in cpi, then
 * marks the color the car already has. The buy methods read those cached values, so they rely on
 * UpdateColorPrice having run first. A purchase lowers the balance, reports it, sets the car's
 * color and re-marks the slots, then saves the car through the showcase. On disable the showcase
 * resets the car image and every toggle is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpgradeColorPanelScript : MonoBehaviour
{
    /// <summary>
    /// Price labels in slot order: costs[0] shows the first color price through costs[5] the sixth,
    /// so the array needs at least six entries.
    /// </summary>
    public Text[] costs;
    ToggleGroup colorToggleGroup;
    public Button[] payButtons;
    public Toggle[] colorsToggleButtons;
    public UpgradeGarageShowcaseScript upgradeGarageShowcaseScript;
    public NotEnoughMoneyScript nemscript;
    /// <summary>
    /// Cached by UpdateColorPrice and read by every buy method; they hold whichever car was current
    /// at the last refresh, and the showcase calls UpdateColorPrice on next and previous while this
    /// panel is active.
    /// </summary>
    ColorPriceInfo cpi;
    CarInfoScript cis;

    void Start()
    {
    }

    private void OnEnable()
    {
        // Records the popup event, then refreshes prices so the panel opens on the car the
        // showcase is currently showing.
        GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_UPGRADE_COLOR_POPUP");
        UpdateColorPrice();
    }
    private void OnDisable()
    {
        // Previews in this panel change the car image through CarImageManager, so the showcase
        // resets the image for its current car before the toggles are cleared.
        upgradeGarageShowcaseScript.ResetVisualInCarImageManager(upgradeGarageShowcaseScript.CurrentIndex);
        ResetToggles();
    }

    void ResetToggles()
    {
        for (int i = 0; i < colorsToggleButtons.Length; i++)
        {
            // Only the toggles are cleared here; pay buttons keep their state until the next
            // UpdateColorPrice.
            colorsToggleButtons[i].isOn = false;
        }
    }

    public void UpdateColorPrice()
    {
        // The showcase index picks the car from the garage list, and that car's model id picks the
        // price info.
        int i = upgradeGarageShowcaseScript.CurrentIndex;
        cis = MyGarageManager.instance.CarsInGarage[i];       
        cpi = MyColorUpgradePriceManager.instance.GetColorPriceInfo(cis.Model_id);
        costs[0].text = cpi.Color1Price.ToString();
        costs[1].text = cpi.Color2Price.ToString();
        costs[2].text = cpi.Color3Price.ToString();
        costs[3].text = cpi.Color4Price.ToString();
        costs[4].text = cpi.Color5Price.ToString();
        costs[5].text = cpi.Color6Price.ToString();
        // The current color id is used as a zero-based slot: for example, a value of 2 leaves the
        // third pay button disabled and its toggle on, with every other slot payable and off.
        EnablePayButtonsExcept((int)cis.Current_color_id);
    }

    /// <summary>
    /// Marks one slot as owned and the rest as payable. The loop runs over payButtons but indexes
    /// colorsToggleButtons with the same i, so the toggle array must be at least as long. An index
    /// outside 0 to Length-1 matches no slot, which leaves every button enabled and every toggle
    /// off.
    /// </summary>
    void EnablePayButtonsExcept(int index)
    {
        for (int i = 0; i < payButtons.Length; i++)
        {
            if (i != index)
            {
                payButtons[i].interactable = true;
                colorsToggleButtons[i].isOn = false;
            }
            else
            {
                // Setting isOn from code raises the toggle's value-changed event just as a click
                // does.
                colorsToggleButtons[i].isOn = true;
                payButtons[i].interactable = false;
            }

        }
    }

    public void BuyColorType1()
    {

        // The check uses >=, so an exact balance is enough: balance 300 and price 300 leave 0.
        if (UserDetails.instance.Balance >= cpi.Color1Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_COLOR");
            // The balance is lowered locally first, and that lowered value is what goes to the
            // leaderboard and to the server.
            UserDetails.instance.Balance -= cpi.Color1Price;
            GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            // The new color is set before EnablePayButtonsExcept(0) marks slot 0 as owned, and the
            // car is saved to the server only after both.
            cis.Current_color_id = ColorID.Yellow;
            EnablePayButtonsExcept(0);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
        }
        else
        {
            // Not enough money leaves the balance and the car unchanged; the notice panel is shown
            // and then given SetStack(null, false).
            nemscript.gameObject.SetActive(true);
            nemscript.SetStack(null, false);
            Game.Logging("ShowMessage not enough money");
        }
    }
    public void BuyColorType2()
    {
        if (UserDetails.instance.Balance >= cpi.Color2Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_COLOR");
            UserDetails.instance.Balance -= cpi.Color2Price;
            // The leaderboard gets the new balance only when the player is signed in, while the
            // server balance update runs either way.
            if(GameServiceManager.instance.isSignedIn())
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            // The remaining buy methods repeat these steps with their own price and color, each
            // passing its own zero-based slot to EnablePayButtonsExcept.
            cis.Current_color_id = ColorID.Red;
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
    public void BuyColorType3()
    {

        if (UserDetails.instance.Balance >= cpi.Color3Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_COLOR");
            UserDetails.instance.Balance -= cpi.Color3Price;
            if (GameServiceManager.instance.isSignedIn())
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            cis.Current_color_id = ColorID.Green;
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
    public void BuyColorType4()
    {

        if (UserDetails.instance.Balance >= cpi.Color4Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_COLOR");
            UserDetails.instance.Balance -= cpi.Color4Price;
            if (GameServiceManager.instance.isSignedIn())
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            cis.Current_color_id = ColorID.SeaGreen;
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
    public void BuyColorType5()
    {

        if (UserDetails.instance.Balance >= cpi.Color5Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_COLOR");
            UserDetails.instance.Balance -= cpi.Color5Price;
            if (GameServiceManager.instance.isSignedIn())
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            cis.Current_color_id = ColorID.Pink;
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
    public void BuyColorType6()
    {

        if (UserDetails.instance.Balance >= cpi.Color6Price)
        {
            GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_BUY_COLOR");
            UserDetails.instance.Balance -= cpi.Color6Price;
            if(GameServiceManager.instance.isSignedIn())
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_LEADERBOARD_ID_HIGHEST_COIN_COLLECTOR", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            cis.Current_color_id = ColorID.Blue;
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

    // show types
    public void ShowColorType1()
    {
        // Returns early when the toggle is off, so switching a toggle off leaves the preview
        // alone; only the newly selected color reaches CarImageManager.
        if (!colorsToggleButtons[0].isOn)
            return;
        CarImageManager.instance.UpdateColor(ColorID.Yellow);
    }
    public void ShowColorType2()
    {
        if (!colorsToggleButtons[1].isOn)
            return;
        CarImageManager.instance.UpdateColor(ColorID.Red);
    }
    public void ShowColorType3()
    {
        if (!colorsToggleButtons[2].isOn)
            return;
        CarImageManager.instance.UpdateColor(ColorID.Green);
    }

    public void ShowColorType4()
    {
        if (!colorsToggleButtons[3].isOn)
            return;
        CarImageManager.instance.UpdateColor(ColorID.SeaGreen);
    }

    public void ShowColorType5()
    {
        if (!colorsToggleButtons[4].isOn)
            return;
        CarImageManager.instance.UpdateColor(ColorID.Pink);
    }
    public void ShowColorType6()
    {
        if (!colorsToggleButtons[5].isOn)
            return;
        // Preview only: none of the Show methods charge the balance or change cis, and OnDisable
        // later resets the image.
        CarImageManager.instance.UpdateColor(ColorID.Blue);
    }
}
