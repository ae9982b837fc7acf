/*
 * Keeps one persistent instance that fetches color upgrade prices from GameSparks and answers
 * lookups by model. Any later copy is destroyed in Awake. GetColorPriceInfo returns null until the
 * response to GetDataFromServer has filled the list.
 */
using UnityEngine;
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
public class MyColorUpgradePriceManager : MonoBehaviour
{
    public static MyColorUpgradePriceManager instance;
    List<ColorPriceInfo> colorPriceInfoList;
    // Use this for initialization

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
        // The list is created only once, here, so each GetDataFromServer call appends to it; if
        // there are duplicates, the lookup returns the first match.
        colorPriceInfoList = new List<ColorPriceInfo>();
    }
    public void Start()
    {
        
    }
    public ColorPriceInfo GetColorPriceInfo(ModelID model_id)
    {
        foreach (ColorPriceInfo _cpi in colorPriceInfoList)
        {
            if (_cpi.ModelID == model_id) { return _cpi; }
        }
        return null;
    }
    public void GetDataFromServer()
    {
        new LogEventRequest().SetEventKey("C_COLORS_GET").Send((response) =>
        {
            if (!response.HasErrors)
            {
                if (response == null) { return; }

                GSData _responseData = response.ScriptData.GetGSData("C_COLORS");
                // Each entry in the colors list becomes one ColorPriceInfo.
                List<GSData> data = _responseData.GetGSDataList("colors");//data key is hard coded in cloud code;
                if (data == null) { return; }
                foreach (GSData _dataParser in data)
                {
                    colorPriceInfoList.Add(new ColorPriceInfo(_dataParser));
                }


            }
            else
            {
                Game.Logging("Error Posting");
            }
        });
    }

}
