/*
 * Runs the upgrade garage view on top of GarageManager. On enable it moves the car image into this
 * panel's spot and loads the garage list; on disable it puts the image back and reopens the car
 * tab. Next and previous refresh whichever sub-panels are active. Those panels call back here to
 * reset the car image and to save the current car to the server.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UpgradeGarageShowcaseScript : GarageManager
{
    public UpgradeCarPanelScript upgradeCarPanelScript;
    public UpgradeWheelPanelScript upgradeWheelPanelScript;
    public UpgradeDecalPanelScript upgradeDecalPanelScript;
    public UpgradeColorPanelScript upgradeColorPanelScript;

    public Button buyButton;

    public Text carBuyingAmount;
    /// <summary>
    /// Where the car image was before this panel moved it; OnEnable saves it and OnDisable restores
    /// it.
    /// </summary>
    Vector3 inOtherPanelsCarPositions;
	public Text balanceAmt;

    public Vector3 inMyPanelCarPositions = new Vector3(-1371, -3.27f, 264);

    public void Start()
	{
		
	}

	private void OnEnable()
	{
        GameServiceManager.instance.UpdateEvent("YOUR_ACHIEVEMENT_ID_UPGRADE_GARAGE_POPUP");
        // The position must be read before the move below, or OnDisable would restore this panel's
        // own spot.
        inOtherPanelsCarPositions = carImageManager.gameObject.transform.position;
        carImageManager.gameObject.transform.position = inMyPanelCarPositions;
        InitGarage(MyGarageManager.instance.CarsInGarage); 
    }
    private void OnDisable()
    {
    
        carImageManager.gameObject.transform.position = inOtherPanelsCarPositions;
        // Leaves the car tab active and the other three closed, so the view reopens on the car
        // panel; closing the decal and color panels also runs their OnDisable resets.
        upgradeCarPanelScript.gameObject.SetActive(true);
        upgradeWheelPanelScript.gameObject.SetActive(false);
        upgradeDecalPanelScript.gameObject.SetActive(false);
        upgradeColorPanelScript.gameObject.SetActive(false);
    }

    public override void InitGarage(List<CarInfoScript> carDetails)
	{
        base.InitGarage(carDetails);
		// With no MyGarageScript instance the view starts on the first car; otherwise it opens on
		// the index selected there.
		if (MyGarageScript.instance == null)
		{
			UpdateDetails(0);
		}
		else
		{
			UpdateDetails(MyGarageScript.instance.CurrentIndex);
		}
	}

    public override void UpdateDetails(int i)
    {
        base.UpdateDetails(i);
    }
    public override void NextButtonClicked()
	{
		base.NextButtonClicked();
		// Each sub-panel is checked separately after the base call, so every active one is
		// refreshed for the new current car.
		if (upgradeCarPanelScript.gameObject.activeSelf)
		{
			Game.Logging("Car Specification Panel is active");
			upgradeCarPanelScript.UpdateDetails();
		}

		if (upgradeWheelPanelScript.gameObject.activeSelf)
		{
			Game.Logging("Car Wheel Panel is Active");
            upgradeWheelPanelScript.UpdateWheelPrice();
		}
		if (upgradeDecalPanelScript.gameObject.activeSelf)
		{
			Game.Logging("Car Decal Panel is active");
            upgradeDecalPanelScript.UpdateDecalPrice();
		}

		if (upgradeColorPanelScript.gameObject.activeSelf)
		{
			upgradeColorPanelScript.UpdateColorPrice();
		}
    }

    public override void PreviousButtonClicked()
	{
		base.PreviousButtonClicked();

		if (upgradeCarPanelScript.gameObject.activeSelf)
		{
			upgradeCarPanelScript.UpdateDetails();
		}

		if (upgradeWheelPanelScript.gameObject.activeSelf)
		{
            upgradeWheelPanelScript.UpdateWheelPrice();
		}
		if (upgradeDecalPanelScript.gameObject.activeSelf)
		{
            upgradeDecalPanelScript.UpdateDecalPrice();
		}

		if (upgradeColorPanelScript.gameObject.activeSelf)
		{
            upgradeColorPanelScript.UpdateColorPrice();
		}
    }

    public virtual void UpdateCarStats(int i)
    {
        base.UpdateCarStats(i);
    }

    public override void TakeKeys()
	{
		base.TakeKeys();
	}

    public override  void ResetVisualInCarImageManager(int i)
    {
        base.ResetVisualInCarImageManager(i);
    }

    public void UpdateUpgradedCarOnServer()
    {

        // Sends the car at the current index with the "MY_GARAGE" label; the decal and color buy
        // methods call this after changing the car.
        MyGarageManager.instance.UpdateCarOnServer(carsInGarage[currentIndex], "MY_GARAGE");
    }

	private void Update()
	{
		// Runs every frame, and the null checks skip the refresh when the label or the user data
		// is missing.
		if(balanceAmt != null && UserDetails.instance!=null) { 
			balanceAmt.text = UserDetails.instance.Balance.ToString();
		}
	}
    
    public void Close()
    {
        if (TaxiCarScript.instance != null)
        {
            TaxiCarScript.instance.carVisualUpgrade.UpdateMyCarVisuals();
        }

        // Clears the pause flag and sets the time scale back to 1 so the game runs again.
        Game.isGamePause = false;
        Time.timeScale = 1f;
    }
}
