/*
 * Keeps the player's garage as one instance that survives scene loads. It loads the car list from
 * the MY_GARAGE_GET event, tracks which car the player drives and which rented car is charged
 * daily, and pushes changes back as GameSparks log events. Start reads the last-played date from
 * PlayerPrefs, and Update compares it with the clock each frame, paying rent from the balance when
 * it is due and affordable. Rent availability for the cars in myCarOnRents is asked of the server
 * through a comma-joined id list, at most once per day. Selecting a car to drive releases the
 * previous one on the server before claiming the new one.
 */
using UnityEngine;
using System;
using GameSparks.Api;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Requests;
using System.Collections.Generic;

public class MyGarageManager : MonoBehaviour {

    public static MyGarageManager instance;

    /// <summary>
    /// Car whose driver is the current user; set by GetDataFromServer or UpdateSelectCarToDrive,
    /// and null until one of them runs.
    /// </summary>
    CarInfoScript carSelectedToDrive;

    /// <summary>
    /// Rented car that Update charges daily rent for; while it is null, no rent is paid.
    /// </summary>
    public CarInfoScript carOnRentInfo;
    public DateTime gameStartTime;
    /// <summary>
    /// Date of the last SetLastPlayedTime call, or the default from Start, kept as three ints to
    /// match the PlayerPrefs keys.
    /// </summary>
    public int lastPlayedDay;
    public int lastPlayedMonth;
    public int lastPlayedYear;

    /// <summary>
    /// Set once an availability request goes out; Update clears it when the day changes so the
    /// check repeats daily.
    /// </summary>
    bool isRentAvailablityChecked;
    public List<CarInfoScript> myCarOnRents;

    /// <summary>
    /// Holds both cars the user owns and cars rented from others; NumberOfCarsOwned counts only the
    /// first kind by comparing Owner_id with the user's id.
    /// </summary>
    List<CarInfoScript> carsInGarage;

    public int NumberOfCarsOwned
    {
        get
        {
            int numberOfCarsOwned = 0;
            foreach( CarInfoScript c in carsInGarage)
            {
                if(c.Owner_id == UserDetails.instance.User_id)
                {
                    numberOfCarsOwned++;
                }
            }
            return numberOfCarsOwned;
        }
    }

    void Awake()
    {
        // The first instance survives scene loads; a later copy is destroyed at once and returns
        // before the lists are created, so the surviving lists are never replaced.
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }
        // The lists are built here rather than in Start, so GetDataFromServer and Update find them
        // ready.
        carsInGarage = new List<CarInfoScript>();
        myCarOnRents = new List<CarInfoScript>();
    }
    // Use this for initialization
    public void Start()
    {
        gameStartTime = DateTime.Now;
        // With nothing saved, the day defaults to yesterday's day-of-month, so a first run counts
        // as a new day: on the 15th the default is 14, which Update sees as earlier than today. On
        // the 1st the default is 0, which Update's date arithmetic turns into the previous month's
        // last day.
        lastPlayedDay = PlayerPrefs.GetInt("lastPlayedDay", gameStartTime.Day - 1);
        lastPlayedMonth = PlayerPrefs.GetInt("lastPlayedMonth", gameStartTime.Month);
        lastPlayedYear = PlayerPrefs.GetInt("lastPlayedYear", gameStartTime.Year);
        // Runs before any garage data arrives; GetDataFromServer calls it again after loading.
        _CheckRentAvailablity();
    }

    public void GetDataFromServer()
    {
       
        new LogEventRequest().SetEventKey("MY_GARAGE_GET").Send((response) => {
            if (!response.HasErrors)
            {
                Game.Logging("MY_GARAGE_GET response "+response);
                if (response == null) return;
                // A missing MY_GARAGE block is treated as a first login: control passes to
                // LoginManager and the list is left untouched.
                GSData data = response.ScriptData.GetGSData("MY_GARAGE");
                if(data == null)
                {
                    LoginManager.instance.SetupOfFirstTimeLogin();
                    return;
                }
                List<GSData> carsInfo = data.GetGSDataList("cars");

                // A response without a cars list leaves the garage as it was and skips the
                // availability check below.
                if (carsInfo == null) return;
                foreach ( GSData carInfo in carsInfo )
                {
                    CarInfoScript newCar = new CarInfoScript(carInfo);
                    carsInGarage.Add(newCar);
                    string driver_id = carInfo.GetString("DRIVER_ID");
                    // A driver's picture is requested only when FBData does not already hold it,
                    // so the garage panel can show it later.
                    if (driver_id != string.Empty )
                    {
                        if (!FBData.instance.IsPhotoExist(driver_id))
                        {
                            FBData.instance.StartLoadingPicture(driver_id);
                        }
                    }
                    // The car the user drives becomes the selected one; if several cars match, the
                    // last one in the list wins.
                    if (driver_id == UserDetails.instance.User_id )
                    {
                        carSelectedToDrive = newCar;
                        carSelectedToDrive.SelectedToDrive = true;
                    }
                }
                // The flag makes this a no-op if a request was already sent today.
                _CheckRentAvailablity();

            }
            else
            {
                Game.Logging("Error Posting");
            }
        });
    }
    public void AddCarToMyGarage(CarInfoScript carInfoScript)
    {
        carsInGarage.Add(carInfoScript);
        UpdateCarOnServer(carInfoScript, "MY_GARAGE");
    }

    /// <summary>
    /// Writes today into both the fields and PlayerPrefs; because PayRent calls it, Update's date
    /// comparison fails for the rest of the day.
    /// </summary>
    public void  SetLastPlayedTime()
    {
        lastPlayedDay = System.DateTime.Now.Day;
        lastPlayedMonth = System.DateTime.Now.Month;
        lastPlayedYear = System.DateTime.Now.Year;
        PlayerPrefs.SetInt("lastPlayedDay", lastPlayedDay);
        PlayerPrefs.SetInt("lastPlayedMonth", lastPlayedMonth);
        PlayerPrefs.SetInt("lastPlayedYear", lastPlayedYear);
    }

    public void Update()
    {
        // Only the day of the month is compared. When it changes while the game runs, a new day
        // starts: rent becomes unpaid and availability is checked again.
        if(gameStartTime.Day != DateTime.Now.Day)
        {
            gameStartTime = DateTime.Now;
            if (carOnRentInfo != null)
            {
                carOnRentInfo.IsRentPaid = false;
            }
            if( myCarOnRents != null)
            {
                isRentAvailablityChecked = false;
                _CheckRentAvailablity();
            }
        }
        if( gameStartTime.Day == DateTime.Now.Day )
        {
            // Rebuilds the last-played date as the first of the month plus (day - 1) days. This
            // stays valid for a stored day of 0, where new DateTime(y, m, 0) would throw: month 3,
            // day 0 becomes the last day of month 2. Rent is due only when today is later than
            // that date.
            if ( gameStartTime.Date > new DateTime(lastPlayedYear, lastPlayedMonth, 1).AddDays(lastPlayedDay - 1) )
            {
                if (carOnRentInfo != null)
                {
                    if (!carOnRentInfo.IsRentPaid)
                    {
                        // The balance must cover the rent plus a full tank at the user's fuel
                        // price: rent 100, tank limit 10 and price 5 need 150. PayRent then
                        // subtracts Rent_amt alone. While the balance is short, this check repeats
                        // every frame.
                        int amt = carOnRentInfo.Rent_amt + carOnRentInfo.FuelTanks.FuelTank_limit * UserDetails.instance.FuelCostPerUnit;
                        if( UserDetails.instance.Balance >= amt)
                        {
                            // pay the rent
                            PayRent();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a comma-separated id list. Count starts at 1, so no comma follows the last id: cars
    /// a, b, c give "a,b,c". An empty list sends nothing and leaves the flag false, so a later call
    /// tries again.
    /// </summary>
    void _CheckRentAvailablity()
    {
        if (myCarOnRents != null)
        {
            if (!isRentAvailablityChecked)
            {
                int count = 1;
                string car_ids = string.Empty;
                foreach (CarInfoScript c in myCarOnRents)
                {
                    car_ids += c.Car_id;
                    if (count < myCarOnRents.Count)
                    {
                        car_ids += ",";
                    }
                    count++;
                }
                if (car_ids != string.Empty)
                {
                    CheckCarRentAvailablity(car_ids);
                    isRentAvailablityChecked = true;
                }
            }
        }
    }

    /// <summary>
    /// The balance is lowered before it goes to the leaderboard and server. Setting IsRentPaid and
    /// calling SetLastPlayedTime stops Update from charging again today. The CARS_ON_RENT update
    /// passes available 0, the rent and request id 1.
    /// </summary>
    public void PayRent()
    {
        UserDetails.instance.Balance -= carOnRentInfo.Rent_amt;
        if (GameServiceManager.instance.isSignedIn())
        {
            GameServiceManager.instance.SubmitScoreByLeaderBoardID("LEADERBOARD_ID", UserDetails.instance.Balance);
        }
        UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
        instance.UpdateCARS_ON_RENT(carOnRentInfo.Car_id, 0, carOnRentInfo.Rent_amt, 1);
        carOnRentInfo.IsRentPaid = true;
        SetLastPlayedTime();
    }

    /// <summary>
    /// Sends the whole car state under the given event key, which is MY_GARAGE or
    /// RENTED_CAR_SPECIFICATION_SET in the callers here. Each upgrade stat is grouped into a nested
    /// GSRequestData; prices go as strings, limits and counters as numbers, and the enum ids are
    /// cast to int.
    /// </summary>
    public void UpdateCarOnServer(CarInfoScript carInfoScript, string eventKey)
    {
        //Accelerations
        GSRequestData accelerationsGSRequestData = new GSRequestData();
        accelerationsGSRequestData.Add("ACCELERATION_LIMIT",carInfoScript.Accelerations.Acceleration_limit);
        accelerationsGSRequestData.Add("ACCERATION_NEXT_LIMIT", carInfoScript.Accelerations.Acceleration_next_limit);
        accelerationsGSRequestData.Add("ACCERATION_PRICE", carInfoScript.Accelerations.Acceleration_price.ToString());
        accelerationsGSRequestData.Add("ACCERATION_UPGRADE_COUNTER", carInfoScript.Accelerations.Acceleration_upgraded_counter);
        //Handlings
        GSRequestData handlingsGSRequestData = new GSRequestData();
        handlingsGSRequestData.Add("HANDLING_LIMIT", carInfoScript.Handlings.Handling_limit);
        handlingsGSRequestData.Add("HANDLING_NEXT_LIMIT", carInfoScript.Handlings.Handling_next_limit);
        handlingsGSRequestData.Add("HANDLING_PRICE", carInfoScript.Handlings.Handling_price.ToString());
        handlingsGSRequestData.Add("HANDLING_UPGRADE_COUNTER", carInfoScript.Handlings.Handling_upgraded_counter);
        //Strengths
        GSRequestData StrengthsGSRequestData = new GSRequestData();
        StrengthsGSRequestData.Add("STRENGTHS_VALUE", carInfoScript.Strengths.Strength_value);
        StrengthsGSRequestData.Add("STRENGTHS_LIMIT", carInfoScript.Strengths.Strength_limit);
        StrengthsGSRequestData.Add("STRENGTHS_NEXT_LIMIT", carInfoScript.Strengths.Strength_next_limit);
        StrengthsGSRequestData.Add("STRENGTHS_PRICE", carInfoScript.Strengths.Strength_price.ToString());
        StrengthsGSRequestData.Add("STRENGTHS_UPGRADE_COUNTER", carInfoScript.Strengths.Strength_upgraded_counter);
        GSRequestData FuelTankGSRequestData = new GSRequestData();
        FuelTankGSRequestData.Add("FUEL", carInfoScript.FuelTanks.Fuel);
        FuelTankGSRequestData.Add("FUELTANK_LIMIT", carInfoScript.FuelTanks.FuelTank_limit);
        FuelTankGSRequestData.Add("FUELTANK_NEXT_LIMIT", carInfoScript.FuelTanks.FuelTank_next_limit);
        FuelTankGSRequestData.Add("FUELTANK_PRICE", carInfoScript.FuelTanks.FuelTank_price.ToString());
        FuelTankGSRequestData.Add("FUELTANK_UPGRADE_COUNTER", carInfoScript.FuelTanks.Fueltank_upgraded_counter);
        new LogEventRequest().SetEventKey(eventKey).SetDurable(true)
           .SetEventAttribute("CAR_ID", carInfoScript.Car_id)
           .SetEventAttribute("MODEL_ID", (int)carInfoScript.Model_id)
           .SetEventAttribute("COLOR_ID", (int)carInfoScript.Current_color_id)
           .SetEventAttribute("WHEEL_ID", (int)carInfoScript.Current_tyre_id)
           .SetEventAttribute("DECAL_ID", (int)carInfoScript.Current_decal_id)
        .SetEventAttribute("OWNER_ID", carInfoScript.Owner_id)
           .SetEventAttribute("DRIVER_ID", carInfoScript.Driver_id)
           .SetEventAttribute("RENT", carInfoScript.Rent_amt.ToString())
           .SetEventAttribute("ACCELERATIONS", accelerationsGSRequestData)
           .SetEventAttribute("HANDLINGS", handlingsGSRequestData)
           .SetEventAttribute("STRENGTHS", StrengthsGSRequestData)
           .SetEventAttribute("FUELTANKS", FuelTankGSRequestData)
           .SetEventAttribute("FAIR", carInfoScript.Fair.ToString())
           .Send((response) => {
               if (response.HasErrors)
               {
                   Game.Logging("Error Posting Score...");
               }
           });
    }

    /// <summary>
    /// Reports a rental change to the CARS_ON_RENT event, stamped with the local current time.
    /// Callers pass available 1 when a car is released and 0 otherwise. Request id 1 comes from
    /// PayRent, 2 from collecting money, and 0 from selecting or returning a car.
    /// </summary>
    public void UpdateCARS_ON_RENT(string Car_id, int available, int Rent_amt, int request_id)
    {
        GSRequestData dateTime = new GSRequestData();
        dateTime.Add("COLLECT_DATE", System.DateTime.Now);
        new LogEventRequest().SetEventKey("CARS_ON_RENT").SetDurable(true).
               SetEventAttribute("CAR_ID", Car_id).
               SetEventAttribute("AVAILABLE", available).
               SetEventAttribute("RENT", Rent_amt.ToString()).
               SetEventAttribute("COLLECT_DATE", dateTime).
               SetEventAttribute("REQUEST_ID", request_id).
               Send((response) => {
                   if (response.HasErrors)
                   {
                       Game.Logging("Error Posting Score...");
                   }
               });
    }

    /// <summary>
    /// Marks each car in myCarOnRents whose id the server lists under RentAvailabeFor. Nothing here
    /// sets the flag false, so unlisted cars keep their current IsRentAvailable.
    /// </summary>
    public void CheckCarRentAvailablity(string car_ids)
    {
        new LogEventRequest().SetEventKey("CAR_RENT_AVAILABLITY").SetDurable(true).
                SetEventAttribute("CAR_ID", car_ids).
                Send((response) => {
                    if (!response.HasErrors)
                    {
                       List<string> availablity = response.ScriptData.GetStringList("RentAvailabeFor");
                       foreach (CarInfoScript c in myCarOnRents )
                       {
                            if(availablity.Contains(c.Car_id))
                            {
                                c.IsRentAvailable = true;
                            }
                       }
                    }
                    else
                    {
                        Game.Logging("Error Posting Score...");
                    }
                });
    }
    
    /// <summary>
    /// The previous car is released first: it is unselected, its driver is cleared, it is marked
    /// available and it is pushed to both events. The new car is then claimed the same way with
    /// available 0, and its id is saved as the user's selection. Because release comes first,
    /// passing the car that is already selected leaves it selected.
    /// </summary>
    public void UpdateSelectCarToDrive(CarInfoScript carInfoScript)
    {
        Game.Logging("UpdateSelectCarToDrive" + carInfoScript.Car_id);
        if (carInfoScript == null)
        {
            Game.LoggingError("Trying to set the null ");
            return;
        }
        if (carSelectedToDrive != null)
        {
            carSelectedToDrive.SelectedToDrive = false;
            carSelectedToDrive.UpdateDriver(string.Empty);
            instance.UpdateCARS_ON_RENT(carSelectedToDrive.Car_id, 1, 0, 0);
            instance.UpdateCarOnServer(carSelectedToDrive, "RENTED_CAR_SPECIFICATION_SET");
            instance.UpdateCarOnServer(carSelectedToDrive, "MY_GARAGE");
        }
        else
        {
            Game.Logging("Car Selected to Drive is null");
        }
        UserDetails.instance.Car_id_select_to_drive = carInfoScript.Car_id;
        carSelectedToDrive = carInfoScript;
        carSelectedToDrive.SelectedToDrive = true;
        carSelectedToDrive.UpdateDriver( UserDetails.instance.User_id );
        UpdateCARS_ON_RENT(carSelectedToDrive.Car_id, 0, 0, 0);
        UpdateCarOnServer(carSelectedToDrive, "RENTED_CAR_SPECIFICATION_SET");
        UpdateCarOnServer(carSelectedToDrive, "MY_GARAGE");
        UserDetails.instance.UpdateSelectedCarIDOnServer(carInfoScript.Car_id);
    }

    public CarInfoScript CarSelectedToDrive
    {
        get { return carSelectedToDrive; }
    }
    /// <summary>
    /// The list is returned by reference, so callers such as MyShowRoomManager add to it directly.
    /// </summary>
    public List<CarInfoScript> CarsInGarage { get { return carsInGarage; } }
}
