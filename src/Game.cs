/*
 * Holds game-wide static state shared by scripts: costs, pause and movement flags, analytics
 * counters, the selected car, audio and control settings, event ids, reward amounts and tips. Only
 * playedGames, the audio flags and the control type are persisted, through PlayerPrefs. Everything
 * else returns to its initializer on each launch. The audio and control values must be saved
 * explicitly with their Save methods to survive a restart. The three Logging methods have empty
 * bodies, so every logging call in these files does nothing.
 */
using UnityEngine;

public class Game : MonoBehaviour {
    public static string myFBID;
	public static int copFineAmount = 100;
	public static bool isMoving = false;
	public static bool isBuildingCollider =false;
	public static bool removeAds=false;
	public static bool isGamePause = false;
	public static int TowingAmount=100;
	/// <summary>
	/// Each get and set goes straight to the PlayedGames key, which defaults to 0, so playedGames++
	/// is a read followed by a write.
	/// </summary>
	public static int playedGames{
		set{
			PlayerPrefs.SetInt("PlayedGames",value);
		}
		get{
			return PlayerPrefs.GetInt("PlayedGames",0);
		}
	}
	//Analytics values
	public static float TotalDistanceTravel=0;
	public static int OnTimeDrop=0;
	public static int PickAndDrops=0;
	public static int BreakFreeHero=0;

	public static int selectedCarIndex =0;

	//Audio control values
	public static int isSoundOn=1;
	/// <summary>
	/// Stored as ints, with 1 meaning on, because PlayerPrefs has no bool. Loading falls back to 1
	/// when no key is saved.
	/// </summary>
	public static int isMusicOn=1;
	public static float musicVolume=1.0f;
	public static float soundEffectVolume=0.75f;
	public static void SaveAudioSetting()
	{
		PlayerPrefs.SetInt("isSoundOn",isSoundOn);
		PlayerPrefs.SetInt("isMusicOn",isMusicOn);
	}
	public static void LoadAudioSetting()
	{
		isSoundOn=PlayerPrefs.GetInt("isSoundOn",1);
		isMusicOn=PlayerPrefs.GetInt("isMusicOn",1);
	}

	public static ControlType currentControlType=ControlType.None;

	public static void SaveControlSetting()
	{
		PlayerPrefs.SetInt("currentControlType", (int)currentControlType);
	}

	public static void LoadControlSetting()
	{
		// The current value serves as the default, so with no saved key the control type stays as
		// it is, None at startup.
		currentControlType=(ControlType)PlayerPrefs.GetInt("currentControlType",(int)currentControlType);
		Game.Logging("CurrentControlType : "+currentControlType);
	}

	//Event and leaderboard ids
	public static string OPEN_STORE="YOUR_OPEN_STORE_EVENT_ID";
	public static string PURCHASE_CASH_TRUCK="YOUR_PURCHASE_CASH_TRUCK_EVENT_ID";
	public static string PURCHASE_TREASURE_BOX="YOUR_PURCHASE_TREASURE_BOX_EVENT_ID";
	public static string PURCHASE_PIGGY_BANK="YOUR_PURCHASE_PIGGY_BANK_EVENT_ID";
	public static string PURCHASE_CREDIT_CARD="YOUR_PURCHASE_CREDIT_CARD_EVENT_ID";
	public static string PURCHASE_ONE_UNLIMITED_WALLET="YOUR_PURCHASE_ONE_UNLIMITED_WALLET_EVENT_ID";
	public static string PURCHASE_INSURANCE="YOUR_PURCHASE_INSURANCE_EVENT_ID";
	public static string PURCHASE_UPDGRADE_CC="YOUR_PURCHASE_UPGRADE_CC_EVENT_ID";
	public static string WealthAccumulated_LeaderBoard="YOUR_WEALTH_ACCUMULATED_LEADERBOARD_ID";

	public static int pigiBankAmt=10000;
	public static int treasureBoxAmt=30000;
	public static int cashTruckAmt=50000;

	public static string[] tips= {"Upgrading of taxi will help you in inscreasing fair",
		"Invite Facebook friends to drive your taxi. And pay you daily rent.",
		"Don't hit police car, you will be fined.",
		"For log fair don't forget to do fuel tank full."};

	void Start () 
	{

	}
	
	void Update () 
	{
	
	}
    
    public static void LoggingError(string value)
    {

    }

    public static void LoggingWarning(string value)
    {

    }

    public static void Logging(string value)
    {

    }
}
