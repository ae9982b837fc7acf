/*
 * Adds the pending achievement bonus to the user's balance, sends the new balance to the server,
 * then closes the popup.
 */
using UnityEngine;

public class AchievementBonusPopup : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	public void CollectBonus()
	{
		UserDetails.instance.Balance += GameServiceManager.instance.AchivementBonus;
		UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
		// Zeroing the bonus stops a second click from adding it again.
		GameServiceManager.instance.AchivementBonus = 0;
		Game.isMoving = false;
		this.gameObject.SetActive(false);

	}
}
