/*
 * Drives a garage screen that pages through a list of cars one at a time. InitGarage stores the
 * list, and UpdateDetails is the single refresh path: it records the index, fills the stat meters,
 * shows the car image, sets the rent label and enables or disables the take-keys, previous and
 * next buttons. The next and previous handlers step currentIndex by one and then call
 * UpdateDetails, relying on the buttons being disabled at either end. TakeKeys marks the car on
 * screen as the one chosen to drive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Pathfinding;
public class GarageManager : MonoBehaviour
{
    public CarStatsScript carStatsScript;
    public List<CarInfoScript> carsInGarage;
    public Button nextButton;
    public Button previousButton;
    public Button takeKeysButton;
    /// <summary>
    /// Index of the car on screen; it is changed only by NextButtonClicked, PreviousButtonClicked
    /// and UpdateDetails.
    /// </summary>
    protected int currentIndex;
    public Text rent_Amt_Text;
    /// <summary>
    /// Copy of currentIndex taken when TakeKeys runs, so it keeps the chosen car while the player
    /// goes on paging.
    /// </summary>
    public int selectedCarIndex;
    public CarImageManager carImageManager;
    public int CurrentIndex
    {
        get
        {
            return this.currentIndex;
        }
    }

    public void Start()
    {

    }
    public virtual void InitGarage(List<CarInfoScript> carsDetails)
    {
        carsInGarage = new List<CarInfoScript>();
        this.carsInGarage = carsDetails;
    }

    /// <summary>
    /// Each meter is given the model's maximum from CarEfficiencyInfoManager and this car's current
    /// limit for the same stat.
    /// </summary>
    public virtual void UpdateCarStats(int i)
    {
        CarEfficiencyInfo carEff = CarEfficiencyInfoManager.instance.GetCarEfficiencyInfo(this.carsInGarage[i].Model_id);
        this.carStatsScript.SetAccelerationMeter(carEff.Acceleration_max_limit, this.carsInGarage[i].Accelerations.Acceleration_limit);
        this.carStatsScript.SetHandlingMeter(carEff.Handling_max_limit, this.carsInGarage[i].Handlings.Handling_limit);
        this.carStatsScript.SetFuelMeter(carEff.Fueltank_max_limit, this.carsInGarage[i].FuelTanks.FuelTank_limit);
        this.carStatsScript.SetStrengthMeter(carEff.Strength_max_limit, this.carsInGarage[i].Strengths.Strength_limit);
    }
    public virtual void ResetVisualInCarImageManager(int i)
    {
        this.carImageManager.NextCar(this.carsInGarage[i]);
    }
    /// <summary>
    /// The list must hold an element at i, because it is read before any bounds check runs.
    /// </summary>
    public virtual void UpdateDetails(int i)
    {
        Game.Logging("carsInGara length " + this.carsInGarage.Count + " index " + i);
        this.currentIndex = i;
        this.UpdateCarStats(i);
        this.carImageManager.NextCar(this.carsInGarage[i]);
        // Rent is shown only for a car that another user owns and that has no driver; for any
        // other car the label is cleared.
        if (UserDetails.instance.User_id != this.carsInGarage[i].Owner_id && this.carsInGarage[i].Driver_id == string.Empty)
        {
            if (this.rent_Amt_Text)
            {
                this.rent_Amt_Text.text = "Daily Rent: " + this.carsInGarage[i].Rent_amt.ToString();
            }
        }
        else
        {
            Game.Logging(" carsInGarage [i].Driver_id!= carsInGarage[i].Owner_id " + (this.carsInGarage[i].Driver_id != this.carsInGarage[i].Owner_id).ToString());
            Game.Logging("carsInGarage[i].Driver_id!= " + (this.carsInGarage[i].Driver_id == string.Empty));
            if (this.rent_Amt_Text)
            {
                this.rent_Amt_Text.text = string.Empty;
            }
        }
        if (this.carsInGarage[i].SelectedToDrive)
        {
            takeKeysButton.interactable = false;
        }
        else
        {
            takeKeysButton.interactable = true;
        }

        // With three cars, index 0 disables previous and enables next, and index 2 does the
        // reverse; with a single car both buttons are disabled.
        if (currentIndex == 0)
        {
            this.previousButton.interactable = false;
        }
        else if (currentIndex > 0)
        {
            this.previousButton.interactable = true;
        }
        if (currentIndex == this.carsInGarage.Count - 1)
        {
            this.nextButton.interactable = false;
        }
        else if (currentIndex < this.carsInGarage.Count - 1)
        {
            this.nextButton.interactable = true;
        }

    }


    /// <summary>
    /// There is no bounds check here, so staying inside the list depends on nextButton having been
    /// disabled by UpdateDetails.
    /// </summary>
    public virtual void NextButtonClicked()
    {
        currentIndex = currentIndex + 1;
        this.UpdateDetails(currentIndex);
    }
    public virtual void PreviousButtonClicked()
    {
        currentIndex = currentIndex - 1;
        this.UpdateDetails(currentIndex);
    }
    public virtual void TakeKeys()
    {
        this.takeKeysButton.interactable = false;
        this.selectedCarIndex = this.currentIndex;
        // Every flag is cleared first, which leaves at most one car marked to drive.
        foreach (CarInfoScript car in this.carsInGarage)
        {
            car.SelectedToDrive = false;
        }
        this.carsInGarage[this.currentIndex].SelectedToDrive = true;
    }
}
