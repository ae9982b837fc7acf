/*
 * Drives the fuel popup: each enable resets the filled count and computes the missing fuel,
 * closing clears Game.isMoving, and fueling hands off to the payment panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetrolPumpPopUpScript : MonoBehaviour 
{
	int amountFilled;
	int amountToBeFilled;
	int amountInOneShot=5;
	// Use this for initialization
	void Start () 
    {
		
	}

    internal void SetAmountToBeFilled()
    {
        // Missing fuel is rounded to an int, e.g. a limit of 50 with 37.6 in the tank gives 12.
        amountToBeFilled = Mathf.RoundToInt(TaxiCarScript.instance.PetrolTankLimit - TaxiCarScript.instance.PetrolInTank);
    }

    void OnEnable()
    {
        amountFilled = 0;
        SetAmountToBeFilled();
    }
    public void CloseDailaouge()
    {
        this.gameObject.SetActive(false);
        Game.isMoving = false;
    }

    public void FuelIt()
    {
       GameUIController.instance.payForPetrol = true;
        this.gameObject.SetActive(false);
         GameUIController.instance.ModeofPaymentPanel.SetActive(true);
    }
   
}
