/*
 * Pages through the showroom's buyable cars one at a time. On each enable it logs a showroom
 * event, takes the car list from MyShowRoomManager and shows the first car; UpdateDetails fills
 * the four stat meters, the car image and the price for an index and sets whether next and
 * previous are usable. BuyCar either opens the confirmation panel and adds the current index's car
 * to the garage or shows the not-enough-money panel. The balance text is refreshed every frame.
 */
using AppAdvisory.Ads;
using AppAdvisory.Analytics;
using Facebook.Unity;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Core;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShowroomScript : MonoBehaviour
{
    public Text balanceAmt;

    public Button nextButton, previousButton;

    public CarStatsScript carStatsScript;

    public CarImageManager carImageManager;

    /// <summary>
    /// Index into buyableCarsInStore of the shown car; next and previous move it by one, and the
    /// button states keep it within 0 to Count - 1.
    /// </summary>
    int currentIndex = 0;

    List<BuyingCarInfoScript> buyableCarsInStore;
    BuyingCarInfoScript currentBuyableCarInStore;
    public Text priceAmount;

    public GameObject confirmationPanel;
    public void Start()
    {
    }
    void OnEnable()
    {
       
        GameServiceManager.instance.UpdateEvent("YOUR_SHOWROOM_EVENT_ID"); 
        InitGarage(MyShowRoomManager.instance.BuyableCarsInStore);
    }
    public void InitGarage(List<BuyingCarInfoScript> buyableCarDetails)
    {
        buyableCarsInStore = new List<BuyingCarInfoScript>();

        // The list is shared with the caller, not copied; the new list created above is replaced
        // at once.
        buyableCarsInStore = buyableCarDetails;

        currentIndex = 0;

        UpdateDetails(currentIndex);
    }
    public void UpdateDetails(int i)
    {
        // Each meter is given the model-wide maximum from CarEfficiencyInfoManager and this car's
        // own limit.
        CarEfficiencyInfo carEfficiencyInfo = CarEfficiencyInfoManager.instance.GetCarEfficiencyInfo(buyableCarsInStore[i].Model_id);

        carStatsScript.SetAccelerationMeter(carEfficiencyInfo.Acceleration_max_limit, buyableCarsInStore[i].Accelerations.Acceleration_limit);

        carStatsScript.SetHandlingMeter(carEfficiencyInfo.Handling_max_limit, buyableCarsInStore[i].Handlings.Handling_limit);

        carStatsScript.SetFuelMeter(carEfficiencyInfo.Fueltank_max_limit,  buyableCarsInStore[i].FuelTanks.FuelTank_limit);

        carStatsScript.SetStrengthMeter(carEfficiencyInfo.Strength_max_limit, buyableCarsInStore[i].Strengths.Strength_limit);

        carImageManager.NextCar(buyableCarsInStore[i]);
        currentBuyableCarInStore = buyableCarsInStore[i];
        priceAmount.text ="Price: " + buyableCarsInStore[i].ShowroomPrice.ToString();


        // With one car both buttons end disabled, since index 0 is also Count - 1.
        if (currentIndex == 0)
        {
            previousButton.interactable = false;
        }
        else if (currentIndex > 0)
        {
            previousButton.interactable = true;
        }
        if (currentIndex == buyableCarsInStore.Count - 1)
        {
             nextButton.interactable = false;
        }
        else if (currentIndex < buyableCarsInStore.Count - 1)
        {
             nextButton.interactable = true;
        }
    }

    public void NextButtonClicked()
    {
        currentIndex++;
        UpdateDetails(currentIndex);
       
    }

    public void PreviousButtonClicked()
    {
        currentIndex--;
        UpdateDetails(currentIndex);

       
    }
    void Update()
    {
        if (balanceAmt != null && UserDetails.instance != null)
        {
            balanceAmt.text = UserDetails.instance.Balance.ToString();
        }
    }

    public void BuyCar()
    {
        Game.Logging(UserDetails.instance.Balance + "  showroom price " + currentBuyableCarInStore.ShowroomPrice);
        // A price equal to the balance is paid.
        if (currentBuyableCarInStore.ShowroomPrice <= UserDetails.instance.Balance)
        {
            confirmationPanel.SetActive(true);
            // Passes the current list index rather than the car object.
            MyShowRoomManager.instance.AddCarToMyGarage(currentIndex);
        }
        else 
        {
      
            NotEnoughMoneyScript.instance.gameObject.SetActive(true);
            NotEnoughMoneyScript.instance.SetStack(this.gameObject, false);
        }
        priceAmount.text = "Price: " + currentBuyableCarInStore.ShowroomPrice.ToString();

    }
    public void Close()
    {
        // Unpauses the game by clearing the pause flag and restoring normal time scale.
        Game.isGamePause = false;
        Time.timeScale = 1;
    }
}
