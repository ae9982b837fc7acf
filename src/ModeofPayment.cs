/*
 * Pays for petrol or for repairs, whichever GameUIController currently flags. On enable it works
 * out how many whole units are missing from the taxi's tank or health. Each pay method spends
 * through TaxiCarScript: by balance or card in steps of at most five units, or by insurance or the
 * one-day wallet in a single call. A zero return from TaxiCarScript means the payment went
 * through, so the remaining amount is reduced and a GameServiceManager event is sent; any other
 * value opens a not-enough-money prompt. Disabling the panel clears both flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ModeofPayment :MonoBehaviour
{
	/// <summary>
	/// Most units bought per press of the balance or card button.
	/// </summary>
	int amountInOneShot = 5;

	/// <summary>
	/// Units bought since the panel was last enabled. OnEnable resets it.
	/// </summary>
	int amountFilled = 0;

	/// <summary>
	/// Whole units still missing. It counts down as payments succeed.
	/// </summary>
	int amountToBeFilled = 0;

	public Button payButton,insuranceButton,cardPaymentButton,unlimitedWalletButton;

	public Text  messageBox;

	public NotEnoughMoneyScript nemScript;

	/// <summary>
	/// Petrol is checked first, so if both flags are set only the tank gap is used. If neither is
	/// set, the previous value stays.
	/// </summary>
	internal void SetAmountToBeFilled()
	{
		TaxiCarScript taxi = TaxiCarScript.instance;

		if (GameUIController.instance.payForPetrol) {



			// For example, a limit of 40 and 12.6 in the tank gives RoundToInt(27.4) = 27. Exact
			// halves round to the even number, so 12.5 becomes 12.
			int amt = Mathf.RoundToInt(taxi.PetrolTankLimit - taxi.PetrolInTank);

			amountToBeFilled = amt;
	
		}
		else if(GameUIController.instance.payForRepair)
		{
			amountToBeFilled = Mathf.RoundToInt( taxi.CarMaxHealth - taxi.CarHealth);
		}
	}

	void OnEnable()
	{
		// The message, counter and gap are reset each time the panel is shown, so reopening it
		// picks up the taxi's current state.
		messageBox.text = string.Empty;
		amountFilled = 0;

		SetAmountToBeFilled ();
	}

	void OnDisable()
	{
		// Once both flags are cleared, none of the pay methods acts until GameUIController sets
		// one again.
		GameUIController.instance.payForPetrol = false;
		GameUIController.instance.payForRepair = false;
	}
	public void CloseDailaouge()
   {
		Game.isMoving = false;
		this.gameObject.SetActive (false);
   }

	/// <summary>
	/// Starts with every button disabled and enables only those that apply. The pay button only
	/// needs a balance of zero or more. Insurance is never offered for petrol. The wallet check
	/// compares only the day of the month.
	/// </summary>
	public void PrepairButtons()
	{
		payButton.interactable = false;
		insuranceButton.interactable = false;
		cardPaymentButton.interactable = false;
		unlimitedWalletButton.interactable = false;

		if(UserDetails.instance.Balance >= 0 )
		{
			payButton.interactable = true;
		}

		if (GameUIController.instance.payForPetrol) 
		{
			insuranceButton.interactable = false;

			if (UserDetails.instance.CardDetails.IsAvailable)
				cardPaymentButton.interactable = true;

			if(UserDetails.instance.unlimitedWalletPurchaseDay == DateTime.Now.Day )
			{
				unlimitedWalletButton.interactable = true;
			}
		} 
		else if(GameUIController.instance.payForRepair)
		{
			if(UserDetails.instance.InsuranceDetails.IsAvailable && !UserDetails.instance.InsuranceDetails.IsExpired)
				insuranceButton.interactable = true;
			
			if (UserDetails.instance.CardDetails.IsAvailable)
				cardPaymentButton.interactable = true;

			if(UserDetails.instance.unlimitedWalletPurchaseDay == DateTime.Now.Day )
			{
				unlimitedWalletButton.interactable = true;
			}
		}
	}

	/// <summary>
	/// Each press buys at most amountInOneShot units. For example, 12 missing units give 5, then 5,
	/// leaving 2; since 5 &gt; 2, the last press buys exactly 2 and the gap reaches 0.
	/// </summary>
	public void PaymentThroughCCard()
	{
		int isenough = 0;

		TaxiCarScript taxi = TaxiCarScript.instance;

		if (GameUIController.instance.payForPetrol) 
		{
			if (taxi.IsTankFull) {
				messageBox.text = "Tank  is  already  full";
				return;
			}
			
			if (amountInOneShot > amountToBeFilled) {
				
				
				
				isenough = taxi.PayForPetrolThroughCCard (amountToBeFilled);
				
				// A zero return from PayForPetrolThroughCCard means the payment succeeded. Any
				// other value is passed to ShowLowFundPopUp.
				if (isenough == 0) {
					
				
					amountFilled += amountToBeFilled;
					amountToBeFilled -= amountToBeFilled;
					GameServiceManager.instance.UpdateEvent("CgkIqeD38-wREAIQAA");
					
				}
				else
				{								
					GameUIController.instance.ShowLowFundPopUp(isenough);
				}
				
			}
			else 
			{
				
				isenough = taxi.PayForPetrolThroughCCard (amountInOneShot);
				
				if (isenough == 0) 
				{
					GameServiceManager.instance.UpdateEvent("CgkIqeD38-wREAIQAA");
					amountFilled += amountInOneShot;
					amountToBeFilled -= amountInOneShot;
					
				} 
				else 
				{					
					GameUIController.instance.ShowLowFundPopUp(isenough);
				}
			}
		} 
		else if(GameUIController.instance.payForRepair)
		{

			if (taxi.IsCarHealthFull) {
				messageBox.text = "Car  is  fully  repaired";
				return;
			}

			if(amountInOneShot > amountToBeFilled)
			{

				isenough = taxi.PayToAutoRepairThroughCCard((amountToBeFilled ));
				
				if (isenough == 0) 
				{
					GameServiceManager.instance.UpdateEvent("CgkIqeD38-wREAIQDg");
					amountFilled += amountToBeFilled;
					amountToBeFilled -= amountToBeFilled;
				}
				else 
				{
					
					// When a final partial repair fails, the not-enough-money panel opens with
					// this panel on its stack, instead of the low-fund popup, and AutoRepair is
					// saved as 1.
					nemScript.gameObject.SetActive(true);
					NotEnoughMoneyScript.instance.SetStack (this.gameObject,true);
					PlayerPrefs.SetInt("AutoRepair", 1);
				}
				
			}
			else 
			{
				
				isenough = taxi.PayToAutoRepairThroughCCard((amountInOneShot ));
				
				if (isenough == 0) 
				{
					GameServiceManager.instance.UpdateEvent("CgkIqeD38-wREAIQDg");

					amountFilled += amountInOneShot;
					amountToBeFilled -= amountInOneShot;
					
				} 
				else 
				{									
					GameUIController.instance.ShowLowFundPopUp(isenough);
					PlayerPrefs.SetInt("AutoRepair", 1);
				}
			}
		}

	}


    /// <summary>
    /// Insurance covers repairs only and sends the whole remaining gap in one call.
    /// amountToBeFilled is not reduced here.
    /// </summary>
    public void PaymentThroughInsurance()
    {
        TaxiCarScript taxi = TaxiCarScript.instance;
        if (GameUIController.instance.payForRepair)
		{
		
			if (taxi.IsCarHealthFull) {
				messageBox.text = "Car  is  fully  repaired";
				return;
			}
			
            taxi.PayToAutoRepairThroughInsurance(amountToBeFilled);
						
        }

    }

    /// <summary>
    /// The one-day wallet sends the whole remaining gap at once, for either petrol or repair.
    /// </summary>
    public void PaymentThroughOneDayWallet()
    {
        TaxiCarScript taxi = TaxiCarScript.instance;

        if (GameUIController.instance.payForPetrol)
		{
			if (taxi.IsTankFull) {
				messageBox.text = "Tank  is  already  full";
				return;
			}

		taxi.PayForPetrolThroughOneDayWallet(amountToBeFilled);

        }

		else if(GameUIController.instance.payForRepair)
		{

			if (taxi.IsCarHealthFull) {
				messageBox.text = "Car  is  fully  repaired";
				return;
			}
			
            taxi.PayToAutoRepairThroughOneDayWallet((amountToBeFilled ));
					
		}
    }


	/// <summary>
	/// Uses the same stepping as PaymentThroughCCard but pays from the balance, through
	/// PayForPetrol and PayToAutoRepair.
	/// </summary>
	public void PaymentThroughAmountDeduction()
	{
		int isenough = 0;
		
		TaxiCarScript taxi = TaxiCarScript.instance;
		
		if (GameUIController.instance.payForPetrol) {

			

			if (taxi.IsTankFull) {
				messageBox.text = "Tank  is  already  full";
				return;
			}

			if (amountInOneShot > amountToBeFilled) {
				

				
				isenough = taxi.PayForPetrol (amountToBeFilled);
				
				if (isenough == 0) {
					
					amountFilled += amountToBeFilled;
					amountToBeFilled -= amountToBeFilled;
					GameServiceManager.instance.UpdateEvent("CgkIqeD38-wREAIQAA");
					
				}
				else
				{								
					GameUIController.instance.ShowLowFundPopUp(isenough);
				}
				
			}
			else 
			{
				
				isenough = taxi.PayForPetrol (amountInOneShot);
				
				if (isenough == 0) 
				{
					GameServiceManager.instance.UpdateEvent("CgkIqeD38-wREAIQAA");
					
					amountFilled += amountInOneShot;
					amountToBeFilled -= amountInOneShot;
					
				} 
				else 
				{					
					GameUIController.instance.ShowLowFundPopUp(isenough);
				}
			}
		}
		else if(GameUIController.instance.payForRepair)
		{

			if (taxi.IsCarHealthFull) {
				messageBox.text = "Car  is  fully  repaired";
				return;
			}
			if(amountInOneShot > amountToBeFilled)
			{

				

				isenough = taxi.PayToAutoRepair(amountToBeFilled );
				
				if (isenough == 0) 
				{
					GameServiceManager.instance.UpdateEvent("CgkIqeD38-wREAIQDg");

					amountFilled += amountToBeFilled;
					amountToBeFilled -= amountToBeFilled;
				}
				else 
				{
					
					nemScript.gameObject.SetActive(true);
					NotEnoughMoneyScript.instance.SetStack (this.gameObject,true);
					PlayerPrefs.SetInt("AutoRepair", 1);
				}
				
			}
			else 
			{
				
				isenough = taxi.PayToAutoRepair((amountInOneShot ));
				
				if (isenough == 0) 
				{
					GameServiceManager.instance.UpdateEvent("CgkIqeD38-wREAIQDg");

					amountFilled += amountInOneShot;
					amountToBeFilled -= amountInOneShot;
					
				} 
				else 
				{									
					GameUIController.instance.ShowLowFundPopUp(isenough);
					PlayerPrefs.SetInt("AutoRepair", 1);
				}
			}
		}
		
	}



}
