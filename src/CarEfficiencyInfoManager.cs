/*
 * A persistent singleton that downloads per-model upgrade limits from GameSparks and serves them
 * by model id. GetEfficencyDataFromServer fills the list asynchronously, so lookups made before
 * its callback runs return null.
 */
using System.Collections.Generic;
using UnityEngine;
using GameSparks.Api.Requests;
using GameSparks.Core;


public class CarEfficiencyInfoManager : MonoBehaviour
{

    public static CarEfficiencyInfoManager instance;
    private List<CarEfficiencyInfo> carEfficiencyInfoList;
    void Awake()
    {
        // A second copy destroys itself at once and returns before creating a list, so the first
        // instance and its data survive scene loads.
        if(instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        carEfficiencyInfoList = new List<CarEfficiencyInfo>();
    }
    // Use this for initialization
    public void Start()
    {



    }
    /// <summary>
    /// Linear scan that returns the first entry with this model id, or null if none matches.
    /// </summary>
    public CarEfficiencyInfo GetCarEfficiencyInfo(ModelID model_id)
    {
        foreach(CarEfficiencyInfo carEfficiencyInfo in carEfficiencyInfoList)
        {
            if(carEfficiencyInfo.ModelID == model_id)
            {
                return carEfficiencyInfo;
            }
        }
        return null;
    }
    public void GetEfficencyDataFromServer()
    {
        new LogEventRequest().SetEventKey("C_CAR_EFFICIENCY_INFO_GET")
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    if (response == null)
                    {
                        return;
                    }

                    GSData data = response.ScriptData.GetGSData("C_CAR_EFFICIENCY_INFO");

                    List<GSData> tempCarEfficiencyDetailsList = data.GetGSDataList("carsefficiencydetails");

                    if (tempCarEfficiencyDetailsList == null)
                    {
                        return;
                    }


                    // Entries are appended without clearing the list, so a repeated fetch adds
                    // duplicates and lookups keep returning the earliest one.
                    foreach (GSData carEfficiencyList in tempCarEfficiencyDetailsList)
                    {

                        Game.Logging("car_efficiency_info is adding....");
                        carEfficiencyInfoList.Add(new CarEfficiencyInfo(carEfficiencyList));
                        Game.Logging("car_efficiency_info is added....");
                    }



                }
                else
                {
                    Game.Logging("Error Posting");
                }

            });
    }


}
