/*
 * Loads the cars for sale from the STORE_GET event into a persistent list and sells them into the
 * player's garage. After a load, it flags LoginManager's data as complete and, on the first such
 * load, reports the basic setup to the server. A purchase lowers and saves the balance, adds a new
 * car to MyGarageManager's list, and raises that model's price on the server.
 */
using UnityEngine;
using GameSparks.Api;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Requests;
using System.Collections.Generic;

public class MyShowRoomManager : MonoBehaviour {

    public static MyShowRoomManager instance;


    List<BuyingCarInfoScript> buyableCarsInStore;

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
        // Built in Awake, so purchases and loads find it ready; a duplicate instance returns
        // before this line.
        buyableCarsInStore = new List<BuyingCarInfoScript>();
        
    }
    // Use this for initialization
    public void Start()
    {

    }

    public void GetDataFromServer()
    {

        new LogEventRequest().SetEventKey("STORE_GET").Send((response) => {
            if (!response.HasErrors)
            {
                if (response == null) return;
                GSData data = response.ScriptData.GetGSData("STORE_PRICE_DETAILS");
                List<GSData> carsInStore = data.GetGSDataList("cars");

                if (carsInStore == null) return;
                foreach (GSData carInfo in carsInStore)
                {
                    buyableCarsInStore.Add(new BuyingCarInfoScript(carInfo));
                }
                // The login data counts as complete only after the store list is parsed. The
                // basic-setup event is sent only the first time, carrying "True" from
                // bool.ToString.
                LoginManager.instance.isAllDataSet = true;
                if (!LoginManager.instance.isBasicSet)
                {
                    LoginManager.instance.isBasicSet = true;
                    new LogEventRequest().SetEventKey("SET_IS_ALL_BASIC_SET").
                                          SetEventAttribute("IS_BASIC_SET", LoginManager.instance.isBasicSet.ToString()).Send((responses1) => {
                                          });
                }
            }
        });
    }
    public void AddCarToMyGarage(int index)
    {
        // The balance is not checked here: a balance of 1000 and a price of 400 leave 600, and the
        // new figure goes to the leaderboard and the server.
        UserDetails.instance.Balance -= buyableCarsInStore[index].ShowroomPrice;
        if (GameServiceManager.instance.isSignedIn())
        {
            GameServiceManager.instance.SubmitScoreByLeaderBoardID("LEADERBOARD_ID", UserDetails.instance.Balance);
        }
        UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
        CarInfoScript newCar = new CarInfoScript(buyableCarsInStore[index]);
        // Adding to the list and sending MY_GARAGE does the same as
        // MyGarageManager.AddCarToMyGarage.
        MyGarageManager.instance.CarsInGarage.Add(newCar);
        MyGarageManager.instance.UpdateCarOnServer(newCar, "MY_GARAGE");
        // The price rises after the car is created, so the next purchase of this model sees the
        // new price, which is sent through STORE_SET.
        buyableCarsInStore[index].UpgradeShowroomPriceToNextLevel();
        UpdateModelPriceToStore(buyableCarsInStore[index], "STORE_SET");
    }
    public void UpdateModelPriceToStore(BuyingCarInfoScript carInfoScript, string eventKey)
    {
        Game.Logging("<color=yellow>New Price </color>" + carInfoScript.ShowroomPrice);
        new LogEventRequest().SetEventKey(eventKey).SetDurable(true)
           .SetEventAttribute("MODEL_ID", (int)carInfoScript.Model_id)
           .SetEventAttribute("NEW_SHOWROOM_PRICE", carInfoScript.ShowroomPrice.ToString()).Send((response) => {
               if (response.HasErrors)
               {
                   Game.Logging("Error Posting Score...");
               }
           });
    }
    public List<BuyingCarInfoScript> BuyableCarsInStore { get { return buyableCarsInStore; } }
}
