/*
 * Keeps one persistent instance that fetches decal upgrade prices from GameSparks and answers
 * lookups by model. Any later copy is destroyed in Awake, and lookups search whatever the latest
 * response has filled in.
 */
using UnityEngine;
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
public class MyDecalUpgradePriceManager : MonoBehaviour
{
    public static MyDecalUpgradePriceManager instance;
    List<DecalPriceInfo> decalPriceInfoList;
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
        Game.Logging("Awake of MyDecalUpgradePriceManager");
    }
    public void Start()
    {
   
    }
    /// <summary>
    /// A linear search by model that returns null when no entry matches.
    /// </summary>
    public DecalPriceInfo GetDecalPriceInfo(ModelID model_id)
    {
        foreach (DecalPriceInfo _dpi in decalPriceInfoList)
        {
            if (_dpi.ModelID == model_id) { return _dpi; }
        }
        return null;
    }
    public void GetDataFromServer()
    {
        // The list is created here, so GetDecalPriceInfo needs this call to have run first; each
        // call starts from an empty list instead of appending.
        decalPriceInfoList = new List<DecalPriceInfo>();
        new LogEventRequest().SetEventKey("C_DECALS_GET").Send((response) =>
        {
            if (!response.HasErrors)
            {
                if (response == null) { return; }

                GSData _responseData = response.ScriptData.GetGSData("C_DECALS");
                List<GSData> data = _responseData.GetGSDataList("decals");//data key is hard coded in cloud code;
                if (data == null) { return; }
                foreach (GSData _dataParser in data)
                {
                    decalPriceInfoList.Add(new DecalPriceInfo(_dataParser));
                }


            }
            else
            {
                Game.Logging("Error Posting");
            }
        });
    }

}
