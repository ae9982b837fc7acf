/*
 * Drives the in-game HUD and popups. Each frame, Update reads balance from UserDetails and health,
 * fuel, timer and fare from TaxiCarScript, and shows the timer and fare only while the meter is
 * down. The Show methods open a panel only if it is closed and stop the taxi by zeroing its speed.
 * The close methods hide panels and clear Game.isMoving or Game.isGamePause. Pausing sets
 * Time.timeScale to 0, and resuming or closing settings sets it back to 1. GoToHome deletes the
 * player's server script data, logs out of Facebook and loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Boomlagoon.JSON;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;
using GameSparks.Core;
using GameSparks.Api.Requests;
using UnityEngine.SceneManagement;

public class GameUIController : MonoBehaviour 
{
	public Text pocketAmount;
	public GameObject[] cameras;
	public int currentCameraIndex;
	public Slider damageMeter;
	public Slider fuelMeter;
	public static GameUIController instance;
	public GameObject copFinePopupPanel;
	public GameObject petrolPumpPopupPanel;
	public GameObject autoRepairPopupPanel;
	public GameObject reachDestinationPopup;
	public GameObject enoughBalancePopup;
	public Text messageBox;
	public GameObject towVanPopup;
	public GameObject pauseButtonPopup;
	public GameObject settingPanelPopup;
	public Text pickupPanelFairAmountText;
	public Text gameUIFairAmtText;
	public Text timerText;
	public GameObject pickupMessagePopup;
	public Text MessageTextPickup;
	public GameObject upgradePanelPopup;
	public Text FareAmount;
	int counterforTowing=0;
	public Transform TaxiPosition;
	public GameObject ModeofPaymentPanel;
	public GameObject[] ButtonPaymentType;
	public GameObject steeringWeel;
	public bool payForPetrol=false;
	public bool payForRepair=false;
	public GameObject AchievmentPopup;
	public Text AchievmentText;
	public GameObject bubblePrefab;

	void Awake()
	{
		// The control setting is loaded in Awake so the steering-wheel choice in Start sees it.
		// For ControlType.None neither branch runs, and the wheel keeps its scene state.
		Game.LoadControlSetting ();
	}
	void Start ()
	{
		instance = this;
		// Camera 0 is switched on; the other cameras keep their scene state.
		cameras[0].SetActive(true);

		Game.Logging ("Game.currentControlType "+Game.currentControlType);
		if(Game.currentControlType==ControlType.Accelerometer)
		{
			steeringWeel.SetActive(false);
		}
		else if(Game.currentControlType==ControlType.Button)
		{
			Game.Logging ("Reach  here ");
			steeringWeel.SetActive(true);
		}
	}
	public void SwitchLogger()
	{
		ScreenLogger.instance.gameObject.SetActive(!ScreenLogger.instance.gameObject.activeSelf);
	}
	public void SwitchCamera()
	{
		cameras[currentCameraIndex].SetActive(false);
		// With 3 cameras and index 2, the index becomes 3 and wraps to 0, so camera 2 is switched
		// off and camera 0 on.
		currentCameraIndex++;
		if(currentCameraIndex==cameras.Length)
		{
			currentCameraIndex=0;
		}
		
		cameras[currentCameraIndex].SetActive(true);
	}
	

	void Update ()
	{
		
	
		pocketAmount.text = "$" + UserDetails.instance.Balance.ToString();
		// Both sliders receive current over maximum as a ratio.
		damageMeter.value = TaxiCarScript.instance.CarHealth / TaxiCarScript.instance.CarMaxHealth;
		fuelMeter.value = TaxiCarScript.instance.PetrolInTank / TaxiCarScript.instance.PetrolTankLimit;
		if (TaxiCarScript.instance.isMeterDown) 
		{
			// The remaining time is truncated to whole seconds and drawn in red below 5.
			int time = (int)TaxiCarScript.instance.timeToReach;
			if(time<5)
			{
				timerText.color= Color.red;
			}
			else
			{
				timerText.color= Color.white;
			}
			timerText.text = "Timer: " + timetoTimeString(time);
			gameUIFairAmtText.text = "Fair: $" + TaxiCarScript.instance.fairAmount;
		} 
		else 
		{
			timerText.text = string.Empty;
			gameUIFairAmtText.text = string.Empty;
		}
	}
	public void FlowBonusBalloon(int addValue,int requestId)
	{
		
		Vector3 pos=Vector3.zero;
		// requestId 0 anchors the bubble at the fare text and 1 at the pocket amount. Any other
		// value uses the world origin. The bubble is then moved 2 units left and placed at z -1.
		if(requestId==0)
		{
			pos=gameUIFairAmtText.gameObject.transform.position;
		}
		else if( requestId==1)
		{
			pos=pocketAmount.gameObject.transform.position;
		}
		GameObject go=GameObject.Instantiate(bubblePrefab);
		pos.z=-1;
		pos.x-=2;
		go.transform.position= pos;
		go.GetComponent<Text>().text="Bonus -"+addValue+"+";
		go.GetComponent<ScoreBubble>().LeaveBalloon(1);
	}

	public string timetoTimeString(int time)
	{
		string temp=string.Empty;
		// For example, 3725 seconds gives mins 62, hrs 1, mins 2 and secs 5, which prints
		// "01:02:05". Hours are not capped, so 360000 seconds prints "100:00:00".
		int mins=time/60;
		int hrs=mins/60;
		mins=mins%60;
		int secs=time%60;

		if(hrs<10)
		{
			temp="0"+hrs;
		}
		else
		{
			temp=hrs.ToString();
		}

		if(mins<10)
		{
			temp=temp+":0"+mins;
		}
		else
		{
			temp=temp+":"+mins;
		}

		if(secs<10)
		{
			temp=temp+":0"+secs;
		}
		else
		{
			temp=temp+":"+secs;
		}
		return temp;
	}

    // to show the cop fine pop up panel in the game
    public void ShowCopFinePopUp()
    {
        if (!copFinePopupPanel.activeSelf)
        {
            copFinePopupPanel.SetActive(true);
            TaxiCarScript.instance.speed = 0f;
        }
    }

    public void ShowTowTruckPopUp()
    {
        if (!towVanPopup.activeSelf)
        {
            towVanPopup.SetActive(true);
            TaxiCarScript.instance.speed = 0f;
        }
    }


    public void ShowLowFundPopUp(int minimumAmountRequired)
    {
        // The petrol, repair and fine panels are hidden so only the low-balance popup shows. The
        // car's speed is not changed here.
        enoughBalancePopup.SetActive(true);
        petrolPumpPopupPanel.SetActive(false);
		autoRepairPopupPanel.SetActive(false);
		copFinePopupPanel.SetActive (false);
    }
    public void ShowPetrolPumpPopUp()
    {
        if (!petrolPumpPopupPanel.activeSelf)
        {
            petrolPumpPopupPanel.SetActive(true);
            TaxiCarScript.instance.speed = 0f;
        }
    }

    public void ShowAutoRepairPopup()
    {
        if (!autoRepairPopupPanel.activeSelf)
        {
            autoRepairPopupPanel.SetActive(true);
            TaxiCarScript.instance.speed=0;
        }
    }

	public void ReachDestionationPopup()
	{
		if (!reachDestinationPopup.activeSelf) 
		{
			reachDestinationPopup.SetActive (true);
			Game.isMoving=true;
			GameServiceManager.instance.UpdateEvent("ACHIEVEMENT_ID_PLACEHOLDER");
		}
	}
	public void EnoughMoneyPopupClose()
	{
		enoughBalancePopup.SetActive (false);
		TaxiCarScript.instance.speed = 0f;
		Game.isMoving =false;
	}

	public void closeDestionationPopop()
	{
		reachDestinationPopup.SetActive (false);
		TaxiCarScript.instance.speed = 0f;
		Game.isMoving =false;
	}

	public void CloseTowingPopup() 
	{
		towVanPopup.SetActive (false);
		TaxiCarScript.instance.speed = 0f;
        Game.Logging("hiofsdhoi");
        // A wrecked car is moved to one fixed point with the repair popup, and an empty tank to
        // another with the petrol popup. If both are true, both run and the petrol position is the
        // one kept.
        if (TaxiCarScript.instance.carHealth <= 0) {
			Game.Logging ("carHealth");
			ShowAutoRepairPopup ();
			TaxiPosition.position= new Vector3 (271.7479f, 0f, 29f);
			counterforTowing ++;
			// counterforTowing returns to 0 on the fourth tow when ads are on. With removeAds set,
			// it keeps growing.
			if (counterforTowing ==4 && Game.removeAds!=true) {
				counterforTowing =0;
			}
		}

		if (TaxiCarScript.instance.PetrolInTank <= 0)
        {
			TaxiPosition.position= new Vector3(-54.25f, 0f,466.8f);
			ShowPetrolPumpPopUp ();
			counterforTowing ++;
			if (counterforTowing ==4 && Game.removeAds!=true) {
				counterforTowing =0;
			}
		}
	}

	public void PauseButtonPopup()
	{
		pauseButtonPopup.SetActive (true);
		Game.isGamePause = true;
		TaxiCarScript.instance.speed = 0f;
		// Time.timeScale 0 freezes time-scaled movement and timers until ResumeButtonPopup or
		// CloseSettingPanel restores 1.
		Time.timeScale=0;
	}

	public void ResumeButtonPopup()
	{
		pauseButtonPopup.SetActive (false);
		Game.isGamePause = false;
		Time.timeScale=1;
	}

	public void SettingPopup()
	{
		settingPanelPopup.SetActive (true);
		pauseButtonPopup.SetActive (false);
	}

	public void CloseSettingPanel()
	{
		settingPanelPopup.SetActive (false);
		// Closing settings resumes play directly because SettingPopup already hid the pause panel.
		Game.isGamePause = false;
		Time.timeScale=1;
	}
	public void PickupButtonPopup()
    {
		pickupMessagePopup.SetActive (true);
		Game.isMoving = true;
		TaxiCarScript.instance.speed = 0f;

    }
	public void PickupPopupDisable()
    {
		pickupMessagePopup.SetActive (false);
		Game.isMoving = false;
    }
	
	public void PotToFacebook()
	{
		LoginManager.instance.CallLogInWithPublishPermissions();
	}
	public void ShowAchievmentPopUp()
	{
		AchievmentPopup.SetActive (true);
	}

	public void ShowAchievementUIs()
	{
		GameServiceManager.instance.ShowAchievementsUI ();
	}

	public void ShowLeaderBoard()
	{
		GameServiceManager.instance.ShowLeaderBoard ("LEADERBOARD_ID_PLACEHOLDER");
	}

	public void GoToHome()
	{
        // Logout and the scene change happen only after the server confirms the deletion. If the
        // request fails, the player stays in the current scene.
        new LogEventRequest()
            .SetDurable(true)
            .SetEventKey("DELETE_PLAYER_SCRIPTDATA")
            .Send((responses) =>
                  {
                      if (!responses.HasErrors)
                      {
                          Game.Logging(" reseting Carrier");
                          Facebook.Unity.FB.LogOut();
                          SceneManager.LoadScene(0);
                      }
                      else
                      {
                          Game.Logging("Error Posting Score...");
                      }
                  });
		
	}
}
