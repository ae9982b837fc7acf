/*
 * Tow-charge popup. When enabled it shows Game.TowingAmount. On pay, it deducts the charge if the
 * balance covers it and otherwise shows the low-funds popup; either way the towing popup is
 * closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowVanPopupScript : MonoBehaviour {

	public Text towingCharge;




	void Start () 
    {
	}
	
	public void OnEnable () 
    {
        towingCharge.text = "Tow Charge : " + Game.TowingAmount;
	}



	public void TowinPopupPay()
	{
		int isenough = 0;
        // An exact balance is enough: a balance of 100 and a charge of 100 leaves 0.
        if (UserDetails.instance.Balance >= Game.TowingAmount)
        {
            GameServiceManager.instance.UpdateEvent("CgkIqeD38-wREAIQDw");
            UserDetails.instance.Balance -= Game.TowingAmount;

            // The new balance is submitted to the leaderboard first and then saved to the server.
            GameServiceManager.instance.SubmitScoreByLeaderBoardID("CgkIqeD38-wREAIQEA", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);

            GameUIController.instance.CloseTowingPopup();

        }
        else
        {
            this.gameObject.SetActive(false);
              GameUIController.instance.ShowLowFundPopUp(isenough);
			GameUIController.instance.CloseTowingPopup();
        }
		
	}


}
