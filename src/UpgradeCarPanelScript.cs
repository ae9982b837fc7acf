/*
 * Shows and sells stat upgrades for the car selected in the upgrade garage showcase. The meter,
 * costs, currentAmt and nextAmt arrays share one index order (0 strength, 1 fuel tank, 2
 * acceleration, 3 handling), and each needs at least four entries. UpdateDetails, run on enable,
 * loads the car's efficiency limits into cei, which every Buy method reads. Each Buy charges the
 * balance, moves the stat up one stage, refreshes the showcase and all four rows, then sends the
 * upgraded car to the server.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeCarPanelScript : MonoBehaviour
{
    public Slider[] meter;
    public Text[] costs;
    public Text[] currentAmt;
    public Text[] nextAmt;
    public UpgradeGarageShowcaseScript upgradeGarageShowcaseScript;
    /// <summary>
    /// Cached by UpdateDetails for the showcase's current index. If that index changes without
    /// UpdateDetails running again, the Buy methods check against the previous model's caps.
    /// </summary>
    private CarEfficiencyInfo cei;
    public NotEnoughMoneyScript nemScript;

    /// <summary>
    /// Setting the next-amount labels back to green undoes the red that a Buy on a capped stat
    /// leaves behind.
    /// </summary>
    private void OnEnable()
    {
          UpdateDetails();
        nextAmt[0].color = Color.green;
        nextAmt[1].color = Color.green;
        nextAmt[2].color = Color.green;
        nextAmt[3].color = Color.green;
    }

    public void UpdateDetails()
    {
        int selectedCar = upgradeGarageShowcaseScript.CurrentIndex;
        CarInfoScript cis = MyGarageManager.instance.CarsInGarage[selectedCar];
        cei = CarEfficiencyInfoManager.instance.GetCarEfficiencyInfo(cis.Model_id);
        UpdateMeters(cis);
        UpdatePrice(cis);
        UpdateCurrentAmt(cis);
        UpdateNextAmt(cis);
    }

    void UpdatePrice(CarInfoScript cis)
    {
        costs[0].text = cis.Strengths.Strength_price.ToString();
        costs[1].text = cis.FuelTanks.FuelTank_price.ToString();
        costs[2].text = cis.Accelerations.Acceleration_price.ToString();
        costs[3].text = cis.Handlings.Handling_price.ToString();
    }

    void UpdateCurrentAmt(CarInfoScript cis)
    {
        currentAmt[0].text = cis.Strengths.Strength_limit.ToString();
        currentAmt[1].text = cis.FuelTanks.FuelTank_limit.ToString();
        currentAmt[2].text = cis.Accelerations.Acceleration_limit.ToString();
        currentAmt[3].text = cis.Handlings.Handling_limit.ToString();
    }

    /// <summary>
    /// Inserts value at index the given number of times: ("+", 0, " ", 3) gives "   +".
    /// </summary>
    string AddSpaceToString(string to, int index, string value, int times)
    {
        for (int i = 0; i < times; i++)
        {
            to = to.Insert(index, value);
        }
        return to;
    }
    /// <summary>
    /// A row reads Fully Upgraded once its counter equals the model's cap. Otherwise the plus sign
    /// is padded by the digit count of the current limit, followed by limit *
    /// Rate_of_price_increment truncated: limit 150 at rate 0.2 shows "   +30".
    /// </summary>
    void UpdateNextAmt(CarInfoScript cis)
    {
        int selectedCar = upgradeGarageShowcaseScript.CurrentIndex;
        if (cei.Times_strength_can_upgrade == MyGarageManager.instance.CarsInGarage[selectedCar].Strengths.Strength_upgraded_counter)
        {
            nextAmt[0].text = "Fully Upgraded";
        }
        else
        {
            nextAmt[0].text = AddSpaceToString("+", 0, " ", cis.Strengths.Strength_limit.ToString().Length)+ (int)(cis.Strengths.Strength_limit * cis.Strengths.Rate_of_price_increment);
        }
        if (cei.Times_fueltank_can_upgrade == MyGarageManager.instance.CarsInGarage[selectedCar].FuelTanks.Fueltank_upgraded_counter)
        {
            nextAmt[1].text = "Fully Upgraded";
        }
        else
        {
            nextAmt[1].text = AddSpaceToString("+", 0, " ", cis.FuelTanks.FuelTank_limit.ToString().Length)+ (int)(cis.FuelTanks.FuelTank_limit * cis.FuelTanks.Rate_of_price_increment);
        }
        if (cei.Times_acceleration_can_upgrade == MyGarageManager.instance.CarsInGarage[selectedCar].Accelerations.Acceleration_upgraded_counter)
        {
            nextAmt[2].text = "Fully Upgarded";

        }
        else
        {
            nextAmt[2].text = AddSpaceToString("+", 0, " ", cis.Accelerations.Acceleration_limit.ToString().Length)+ (int)(cis.Accelerations.Acceleration_limit * cis.Accelerations.Rate_of_price_increment);
        }
        if (cei.Times_handling_can_upgrade == MyGarageManager.instance.CarsInGarage[selectedCar].Handlings.Handling_upgraded_counter)
        {
            nextAmt[3].text = "Fully Upgraded";
        }
        else
        {
            nextAmt[3].text = AddSpaceToString("+",0," ", cis.Handlings.Handling_limit.ToString().Length)+ (int)(cis.Handlings.Handling_limit * cis.Handlings.Rate_of_price_increment);
        }

    }

    /// <summary>
    /// Each slider's range is the per-model maximum from cei, so a full bar means that stat is at
    /// its ceiling.
    /// </summary>
    void UpdateMeters(CarInfoScript cis)
    {

        meter[0].maxValue = cei.Strength_max_limit;
        meter[0].value = cis.Strengths.Strength_limit;

        meter[1].maxValue = cei.Fueltank_max_limit;
        meter[1].value = cis.FuelTanks.FuelTank_limit;

        meter[2].maxValue = cei.Acceleration_max_limit;
        meter[2].value = cis.Accelerations.Acceleration_limit;

        meter[3].maxValue = cei.Handling_max_limit;
        meter[3].value = cis.Handlings.Handling_limit;
    }

    /// <summary>
    /// A stat at its cap takes no money. When the balance is short, the not-enough-money panel
    /// opens and nothing changes.
    /// </summary>
    public void BuyHandling()
    {
        int selectedCar = upgradeGarageShowcaseScript.CurrentIndex;
        int upgradeTimes = MyGarageManager.instance.CarsInGarage[selectedCar].Handlings.Handling_upgraded_counter;
        // Three outcomes. Below the cap and affordable: charge, then upgrade below. Below the cap
        // but short: return early. At the cap: skip the charge and go to the red label.
        if (upgradeTimes < cei.Times_handling_can_upgrade && MyGarageManager.instance.CarsInGarage[selectedCar].Handlings.Handling_price <= UserDetails.instance.Balance)
        {
            UserDetails.instance.Balance -= MyGarageManager.instance.CarsInGarage[selectedCar].Handlings.Handling_price;
            GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
        }
        else if (upgradeTimes < cei.Times_handling_can_upgrade)
        {
            nemScript.gameObject.SetActive(true);
            nemScript.SetStack();
            return;
        }

        // upgradeTimes was read before the charge, so this test agrees with the charge branch
        // above and an upgrade always follows a payment.
        if (upgradeTimes < cei.Times_handling_can_upgrade)
        {
            MyGarageManager.instance.CarsInGarage[selectedCar].Handlings.MoveToNextStageOfUpgrade(cei);
            // Read again after MoveToNextStageOfUpgrade so the refreshed rows show the new stage.
            CarInfoScript cis = MyGarageManager.instance.CarsInGarage[selectedCar];
            upgradeGarageShowcaseScript.UpdateCarStats(selectedCar);
            UpdateMeters(cis);
            UpdatePrice(cis);
            UpdateCurrentAmt(cis);
            UpdateNextAmt(cis);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
            
        }
        else
        {
            // Red marks a purchase attempt on a capped stat until OnEnable resets it to green.
            nextAmt[3].color =Color.red;
            Game.Logging("Show Popup car is fully Upgraded");
        }
    }

    /// <summary>
    /// Same charge, upgrade and refresh flow as BuyHandling, for strength in row 0.
    /// </summary>
    public void BuyStrength()
    {
        int selectedCar = upgradeGarageShowcaseScript.CurrentIndex;
        int upgradeTimes = MyGarageManager.instance.CarsInGarage[selectedCar].Strengths.Strength_upgraded_counter;
        if (upgradeTimes < cei.Times_strength_can_upgrade && MyGarageManager.instance.CarsInGarage[selectedCar].Strengths.Strength_price <= UserDetails.instance.Balance)
        {
            UserDetails.instance.Balance -= MyGarageManager.instance.CarsInGarage[selectedCar].Strengths.Strength_price;
            GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
        }
        else if (upgradeTimes < cei.Times_strength_can_upgrade)
        {
            nemScript.gameObject.SetActive(true);
            nemScript.SetStack();
            return;
        }

        if (upgradeTimes < cei.Times_strength_can_upgrade)
        {
            MyGarageManager.instance.CarsInGarage[selectedCar].Strengths.MoveToNextStageOfUpgrade(cei);
            CarInfoScript cis = MyGarageManager.instance.CarsInGarage[selectedCar];
            upgradeGarageShowcaseScript.UpdateCarStats(selectedCar);
            UpdateMeters(cis);
            UpdatePrice(cis);
            UpdateCurrentAmt(cis);
            UpdateNextAmt(cis);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
        }
        else
        {
            nextAmt[0].color =Color.red;
            Game.Logging("Show Popup car is fully Upgraded");
        }
    }
    /// <summary>
    /// Same flow as BuyHandling, for acceleration in row 2.
    /// </summary>
    public void BuyAcceleration()
    {
        int selectedCar = upgradeGarageShowcaseScript.CurrentIndex;
        int upgradeTimes = MyGarageManager.instance.CarsInGarage[selectedCar].Accelerations.Acceleration_upgraded_counter;
        if (upgradeTimes < cei.Times_acceleration_can_upgrade && MyGarageManager.instance.CarsInGarage[selectedCar].Accelerations.Acceleration_price <= UserDetails.instance.Balance)
        {
            UserDetails.instance.Balance -= MyGarageManager.instance.CarsInGarage[selectedCar].Accelerations.Acceleration_price;
            GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
        }
        else if (upgradeTimes < cei.Times_acceleration_can_upgrade)
        {
            nemScript.gameObject.SetActive(true);
            nemScript.SetStack();
            return;
        }
        if (upgradeTimes < cei.Times_acceleration_can_upgrade)
        {
            MyGarageManager.instance.CarsInGarage[selectedCar].Accelerations.MoveToNextStageOfUpgrade(cei);
            CarInfoScript cis = MyGarageManager.instance.CarsInGarage[selectedCar];
            upgradeGarageShowcaseScript.UpdateCarStats(selectedCar);
            UpdateMeters(cis);
            UpdatePrice(cis);
            UpdateCurrentAmt(cis);
            UpdateNextAmt(cis);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
        }
        else
        {
            nextAmt[2].color =Color.red;
            Game.Logging("Show Popup car is fully Upgraded");
        }
    }
    /// <summary>
    /// Same flow as BuyHandling, for fuel tank size in row 1.
    /// </summary>
    public void BuyFuelTankSize()
    {
        int selectedCar = upgradeGarageShowcaseScript.CurrentIndex;
        int upgradeTimes = MyGarageManager.instance.CarsInGarage[selectedCar].FuelTanks.Fueltank_upgraded_counter;
        if (upgradeTimes < cei.Times_fueltank_can_upgrade && MyGarageManager.instance.CarsInGarage[selectedCar].FuelTanks.FuelTank_price <= UserDetails.instance.Balance)
        {
            UserDetails.instance.Balance -= MyGarageManager.instance.CarsInGarage[selectedCar].FuelTanks.FuelTank_price;
            GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
        }
        else if (upgradeTimes < cei.Times_fueltank_can_upgrade)
        {
            nemScript.gameObject.SetActive(true);
            nemScript.SetStack();
            return;
        }
        if (upgradeTimes < cei.Times_fueltank_can_upgrade)
        {
            MyGarageManager.instance.CarsInGarage[selectedCar].FuelTanks.MoveToNextStageOfUpgrade(cei);
            CarInfoScript cis = MyGarageManager.instance.CarsInGarage[selectedCar];
            upgradeGarageShowcaseScript.UpdateCarStats(selectedCar);
            UpdateMeters(cis);
            UpdatePrice(cis);
            UpdateCurrentAmt(cis);
            UpdateNextAmt(cis);
            upgradeGarageShowcaseScript.UpdateUpgradedCarOnServer();
        }
        else
        {
            nextAmt[1].color = Color.red;
            Game.Logging("Show Popup car is fully Upgraded");
        }
    }
}
