/*
 * Holds the wheel prices per car model, loaded from the C_WHEELS_GET event into a persistent list.
 * GetWheelPriceInfo looks a model up in that list. Finishing the load also ends the loading screen
 * and skips the story-line screen for users who already chose a car.
 */
using UnityEngine;
using GameSparks.Api;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Requests;
using System.Collections.Generic;

public class MyWheelUpgradePriceManager : MonoBehaviour {

    public static MyWheelUpgradePriceManager instance;

    List< WheelPriceInfo > wheelPriceInfoList;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }
        wheelPriceInfoList = new List<WheelPriceInfo>();
        
    }
    // Use this for initialization
    public void Start()
    {

    }

    /// <summary>
    /// Returns the first entry for the model by linear search, or null if none matches or the list
    /// has not loaded yet.
    /// </summary>
    public WheelPriceInfo GetWheelPriceInfo (  ModelID model_id )
    {
        foreach ( WheelPriceInfo wheelPriceInfo in wheelPriceInfoList)
        {
            if(wheelPriceInfo.ModelID == model_id)
            {
                return wheelPriceInfo;
            }
        }
        return null;
    }

    public void GetDataFromServer()
    {

        new LogEventRequest().SetEventKey("C_WHEELS_GET").Send((response) => {
            if (!response.HasErrors)
            {
                if (response == null) return;
                GSData data = response.ScriptData.GetGSData("C_WHEELS");
                List<GSData> wheelsInfo = data.GetGSDataList("wheels");

                if (wheelsInfo == null) return;
                foreach (GSData wheelInfo in wheelsInfo)
                {
                    // Entries are appended to the existing list, in server order.
                    wheelPriceInfoList.Add(new WheelPriceInfo(wheelInfo));
                }
                // The loading screen closes only after the wheel prices arrive. The story-line
                // screen is hidden when the user already has a selected car id.
                LoadingScript.instance.gameObject.SetActive(false);
                Game.Logging("car selected to drive " + UserDetails.instance.Car_id_select_to_drive);
                if (UserDetails.instance.Car_id_select_to_drive != string.Empty)
                {
                    StoryLineScreenScript.instance.gameObject.SetActive(false);
                }
            }
            else
            {
                Game.Logging("Error Posting");
            }
        });
    }
}
