/*
 * Describes one car for the garage and rental screens: who owns and drives it, its look, its rent,
 * and its four upgrade tracks. Two constructors rebuild a car from GameSparks data and, as a side
 * effect, register it with MyGarageManager. The third builds a newly bought car from a
 * BuyingCarInfoScript and registers nothing. The look, rent, photo and rent flags can be set
 * later, while the driver changes only through UpdateDriver.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameSparks.Core;

public class CarInfoScript {

	protected string name;
	protected string car_id;
	protected ModelID model_id;
	protected TyreID current_tyre_id;
	protected ColorID current_color_id;
	protected DecalID current_decal_id;
	protected string owner_id;
	protected string driver_id;
	protected int rent_amt;

	protected Accelerations accelerations;
	protected Handlings handlings;
	protected FuelTanks fuelTanks;
	protected Strengths strengths;


	protected Sprite photo;
	private bool selectedToDrive=false;//to show stats
	/// <summary>
	/// Stays at 1 for cars loaded from server data. Only the purchase constructor takes a value,
	/// from the bought car.
	/// </summary>
	protected int fair = 1;

    protected bool isRentAvailable = false;
    protected bool isRentPaid = false;
    protected bool isRentCollect=false;
    
    /// <summary>
    /// Reads the flat car fields first, then one nested GSData object for each upgrade track. Each
    /// GetInt(...).Value throws InvalidOperationException when its key is missing. int.Parse throws
    /// when RENT or a price string is missing or not a whole number, so the keys must match these
    /// spellings exactly.
    /// </summary>
    public CarInfoScript(GSData data){
		car_id = data.GetString ("CAR_ID");
		model_id = (ModelID)data.GetInt ("MODEL_ID").Value;
		current_color_id = (ColorID)data.GetInt ("COLOR_ID").Value;
		current_tyre_id = (TyreID)data.GetInt ("WHEEL_ID").Value;
		current_decal_id = (DecalID)data.GetInt ("DECAL_ID").Value;
		owner_id = data.GetString ("OWNER_ID");
		driver_id = data.GetString ("DRIVER_ID");
		rent_amt = int.Parse(data.GetString ("RENT"));
		GSData accelerationData = data.GetGSData ("ACCELERATIONS");
		// The arguments must follow the Accelerations constructor order: limit, next limit, price,
		// upgrade count. Only the price is parsed from a string.
		this.accelerations = new Accelerations (accelerationData.GetInt ("ACCELERATION_LIMIT").Value, 
			accelerationData.GetInt ("ACCERATION_NEXT_LIMIT").Value, int.Parse (accelerationData.GetString ("ACCERATION_PRICE")), accelerationData.GetInt("ACCERATION_UPGRADE_COUNTER").Value);

		GSData handlingData = data.GetGSData ("HANDLINGS");
		this.handlings = new Handlings (handlingData.GetInt ("HANDLING_LIMIT").Value, handlingData.GetInt ("HANDLING_NEXT_LIMIT").Value, 
			int.Parse (handlingData.GetString ("HANDLING_PRICE")), handlingData.GetInt("HANDLING_UPGRADE_COUNTER").Value);

		GSData fuelData = data.GetGSData ("FUELTANKS");
		// Fuel tanks take the current fuel first, then the same four values as the other tracks.
		this.fuelTanks = new FuelTanks (fuelData.GetInt ("FUEL").Value, fuelData.GetInt ("FUELTANK_LIMIT").Value, fuelData.GetInt ("FUELTANK_NEXT_LIMIT").Value, 
			int.Parse (fuelData.GetString ("FUELTANK_PRICE")),fuelData.GetInt("FUELTANK_UPGRADE_COUNTER").Value);
		Game.Logging ("max data fetched");

		GSData strenghtsData = data.GetGSData ("STRENGTHS");
		this.strengths = new Strengths (strenghtsData.GetInt ("STRENGTHS_VALUE").Value,strenghtsData.GetInt ("STRENGTHS_LIMIT").Value, 
			strenghtsData.GetInt ("STRENGTHS_NEXT_LIMIT").Value, 
			int.Parse (strenghtsData.GetString ("STRENGTHS_PRICE")),strenghtsData.GetInt("STRENGTHS_UPGRADE_COUNTER").Value);
		
		Game.Logging ("success fully loaded "+car_id+"data");
		// Registration depends on the signed-in user. A car owned by someone else becomes
		// carOnRentInfo and replaces any earlier one. The user's own car with a driver set is
		// added to myCarOnRents. The user's own car with an empty driver is not registered.
		if(UserDetails.instance.User_id!=owner_id){
            MyGarageManager.instance.carOnRentInfo = this;
		}
		if (owner_id == UserDetails.instance.User_id && driver_id!=string.Empty) {
			MyGarageManager.instance.myCarOnRents.Add(this);
		}

	}

	/// <summary>
	/// Builds the car from the first element only and ignores the rest; an empty list throws
	/// ArgumentOutOfRangeException. Parsing and registration then run as in the single-object
	/// constructor.
	/// </summary>
	public CarInfoScript(List<GSData> data){
		Game.Logging ("data count "+data.Count);
		car_id = data [0].GetString ("CAR_ID");
		model_id = (ModelID)data[0].GetInt ("MODEL_ID").Value;
		current_color_id = (ColorID)data[0].GetInt ("COLOR_ID").Value;
		current_tyre_id = (TyreID)data[0].GetInt ("WHEEL_ID").Value;
		current_decal_id = (DecalID)data[0].GetInt ("DECAL_ID").Value;
		owner_id = data[0].GetString ("OWNER_ID");
		driver_id = data[0].GetString ("DRIVER_ID");
		rent_amt = int.Parse(data[0].GetString ("RENT"));
		Game.Logging ("reached here");
		GSData accelerationData = data [0].GetGSData ("ACCELERATIONS");
		this.accelerations = new Accelerations (accelerationData.GetInt ("ACCELERATION_LIMIT").Value, 
			accelerationData.GetInt ("ACCERATION_NEXT_LIMIT").Value, 
			int.Parse (accelerationData.GetString ("ACCERATION_PRICE")),accelerationData.GetInt("ACCERATION_UPGRADE_COUNTER").Value);


		GSData handlingData = data[0].GetGSData ("HANDLINGS");
		this.handlings = new Handlings (handlingData.GetInt ("HANDLING_LIMIT").Value, 
			handlingData.GetInt ("HANDLING_NEXT_LIMIT").Value, 
			int.Parse (handlingData.GetString ("HANDLING_PRICE")),handlingData.GetInt("HANDLING_UPGRADE_COUNTER").Value);

		GSData fuelData = data[0].GetGSData ("FUELTANKS");
		this.fuelTanks = new FuelTanks (fuelData.GetInt ("FUEL").Value, 
			fuelData.GetInt ("FUELTANK_LIMIT").Value, fuelData.GetInt ("FUELTANK_NEXT_LIMIT").Value, 
			int.Parse (fuelData.GetString ("FUELTANK_PRICE")),fuelData.GetInt("FUELTANK_UPGRADE_COUNTER").Value);
		Game.Logging ("max data fetched");

		GSData strenghtsData = data[0].GetGSData ("STRENGTHS");
		this.strengths = new Strengths (strenghtsData.GetInt ("STRENGTHS_VALUE").Value,strenghtsData.GetInt ("STRENGTHS_LIMIT").Value,
			strenghtsData.GetInt ("STRENGTHS_NEXT_LIMIT").Value, 
			int.Parse (strenghtsData.GetString ("STRENGTHS_PRICE")),strenghtsData.GetInt("STRENGTHS_UPGRADE_COUNTER").Value);

		Game.Logging ("success fully loaded "+car_id+"data");
		if(UserDetails.instance.User_id!=owner_id){
            MyGarageManager.instance.carOnRentInfo = this;
		}
		if (owner_id == UserDetails.instance.User_id && driver_id!=string.Empty) {
			MyGarageManager.instance.myCarOnRents.Add(this);
		}

	}

	public CarInfoScript(BuyingCarInfoScript newCar){
		// The parentheses add first and then join the result to the user id as text, so user id
		// "u1" owning 2 cars gives "u13".
		car_id = UserDetails.instance.User_id+(MyGarageManager.instance.NumberOfCarsOwned+1);
		model_id = newCar.Model_id;
		current_color_id = newCar.Current_color_id;
		current_tyre_id = newCar.Current_tyre_id;
		current_decal_id = newCar.Current_decal_id;
		owner_id = UserDetails.instance.User_id;
		// A new car starts unrented, with no driver and zero rent, and is not added to
		// MyGarageManager here.
		driver_id = string.Empty;
		rent_amt = 0;
		fair = newCar.Fair;

		this.accelerations = newCar.Accelerations;
		this.handlings = newCar.Handlings;
		this.fuelTanks = newCar.FuelTanks;
		this.strengths = newCar.Strengths;

	}

	public string Name {
		get {
			return name;
		}
	}

	public string Car_id {
		get {
			return car_id;
		}
	}

	public ModelID Model_id {
		get {
			return model_id;
		}
	}

	public TyreID Current_tyre_id {
		get {
			return current_tyre_id;
		}
		set {
			current_tyre_id = value;
		}
	}

	public ColorID Current_color_id {
		get {
			return current_color_id;
		}
		set {
			current_color_id = value;
		}
	}

	public DecalID Current_decal_id {
		get {
			return current_decal_id;
		}
		set {
			current_decal_id = value;
		}
	}

	public string Owner_id {
		get {
			return owner_id;
		}
	}

	public string Driver_id {
		get {
			return driver_id;
		}
	}

	public int Fair {
		get {
			return fair;
		}
	}

	public int Rent_amt {
		get {
			return rent_amt;
		}
		set {
			rent_amt = value;
		}
	}

	public Accelerations Accelerations {
		get {
			return accelerations;
		}
	}

	public Handlings Handlings {
		get {
			return handlings;
		}
	}

	public FuelTanks FuelTanks {
		get {
			return fuelTanks;
		}
	}

	public Strengths Strengths {
		get {
			return strengths;
		}
	}

	public Sprite Photo {
		get {
			return photo;
		}
		set {
			photo = value;
		}
	}

	public bool SelectedToDrive {
		get {
			return selectedToDrive;
		}
		set {
			selectedToDrive = value;
		}
	}

    public bool IsRentAvailable
    {
        get
        {
            return isRentAvailable;
        }

        set
        {
            isRentAvailable = value;
        }
    }

    public bool IsRentPaid
    {
        get
        {
            return isRentPaid;
        }

        set
        {
            isRentPaid = value;
        }
    }

    public bool IsRentCollect
    {
        get
        {
            return isRentCollect;
        }

        set
        {
            isRentCollect = value;
        }
    }

    /// <summary>
    /// Changes only the stored driver. MyGarageManager's rental lists are left as they are, so a
    /// car's place in myCarOnRents still reflects the driver at load time.
    /// </summary>
    public void UpdateDriver(string user_id){
		driver_id = user_id;
	}
		
}
