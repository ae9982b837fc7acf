/*
 * Shows the app version in the menu and passes the achievement, leaderboard and sign-in buttons on
 * to GameServiceManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUIController : MonoBehaviour {

	[SerializeField]private Text versionTxt;

	void Start () 
	{
		// The label is the letter V followed by Application.version.
		versionTxt.text ="V"+ Application.version;
	}

	public void ShowAchievementUIs()
	{
			GameServiceManager.instance.ShowAchievementsUI ();
	}

	public void ShowLeaderBoard()
	{
		GameServiceManager.instance.ShowLeaderBoard ("CgkIqeD38-wREAIQEA");
	}

	public void LoginGooglePlay()
	{
		GameServiceManager.instance.ConnectGPServices ();
	}


}
