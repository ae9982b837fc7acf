using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
public class AdsManager : MonoBehaviour, IUnityAdsListener
{
	public static AdsManager instance = null;


	bool IsInterstisialsAdReady = false;
	public NotEnoughMoneyScript nemScript;

	[SerializeField]
	private string gameID = "YOUR_UNITY_ADS_GAME_ID";

	/// <summary>
	/// Keeps one instance across scene loads; any later copy destroys its own GameObject.
	/// </summary>
	void Awake()
	{
		Game.Logging("gameObject name " + this.name);
		//if there is no reference to GameManager than make it this object
		if (instance == null)
		{
			instance = this;

			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			//You can have only one instance of GameManager so destroy this object
			Destroy(this.gameObject);
		}
	}

	void Start()
	{
		Advertisement.AddListener(this);
		Advertisement.Initialize(gameID, false);
		ShowAd("defaultZone");
	}

	// Show an ad:

	public void ShowAd(string zone = "")
	{

		// An empty zone becomes null, so Unity Ads uses the default placement.
		if (String.Equals(zone, string.Empty))
		{
			zone = null;
		}

		if (Advertisement.IsReady(zone))
		{
			Game.Logging("is zone id ready");
			ShowOptions options = new ShowOptions();
			Advertisement.Show(zone, options);

		}

		else
		{
			Game.Logging("Zone id is notready ");
		}
	}

	IEnumerator WaitForAd()
	{
		// Pauses game time while an ad shows and restores the earlier scale afterwards.
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		// Waits one frame before isShowing is first polled.
		yield return null;

		while (Advertisement.isShowing)
		{
			yield return null;
		}

		Time.timeScale = currentTimeScale;

	}

	#region IUnityAdsListener Implimentaions '

	public void OnUnityAdsReady(string placementId)
	{
		Advertisement.Show(placementId);
	}

	public void OnUnityAdsDidError(string message)
	{
		// Log the error.
		Game.Logging("I swear this has never happened to me before.");
	}

	public void OnUnityAdsDidStart(string placementId)
	{
		// Optional actions to take when the end-users triggers an ad.
	}

	/// <summary>
	/// Runs for every placement and every result, skipped or failed included; nemScript must be
	/// assigned.
	/// </summary>
	public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
	{
		nemScript.AdsCallBack();

		Game.Logging("Ad Finished.");
	}

	#endregion
}
