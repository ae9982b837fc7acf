/*
 * Handles the auto-repair dialog's buttons. Closing clears Game.isMoving, repairing opens the
 * payment panel with payForRepair set, and upgrading opens the upgrade popup.
 */
using UnityEngine;

public class AutoRepairPopupScript : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	void OnEnable()
	{

	}

	public void CloseDailaouge()
	{
		Game.isMoving = false;
		this.gameObject.SetActive(false);

	}

	public void AutoRepairIt()
	{
		GameUIController.instance.payForRepair = true;
		this.gameObject.SetActive(false);
		GameUIController.instance.ModeofPaymentPanel.SetActive(true);
	}

	public void UpgradeButtonClick()
	{
		GameUIController.instance.upgradePanelPopup.SetActive(true);
		this.gameObject.SetActive(false);

	}

}
