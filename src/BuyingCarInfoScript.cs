/*
 * Holds one car's purchase and upgrade state as read from a GameSparks GSData payload: model,
 * colour, tyre and decal ids, a FAIR value, the showroom price with its raise proportion, and four
 * stat groups for acceleration, handling, fuel tank and strength. Either constructor fills every
 * field, and the rest of the class exposes them through read-only properties. Within this class,
 * only UpgradeShowroomPriceToNextLevel changes a field after construction. The two constructors
 * read the same keys but take the payload in different shapes and type prices differently: the
 * list form reads prices as integers, the single-object form parses them from strings.
 */
using System.Collections.Generic;
using GameSparks.Core;

public class BuyingCarInfoScript {
    /// <summary>
    /// Identity and appearance ids are protected, so derived classes can reach them directly; the
    /// public properties below only return them.
    /// </summary>
    protected ModelID model_id;
    protected TyreID current_tyre_id;
    protected ColorID current_color_id;
    protected DecalID current_decal_id;
    internal bool locked;
    private int showroomPrice;
    /// <summary>
    /// Fraction of the current price added on each showroom-price upgrade; both constructors
    /// overwrite this initial value with PRICE_RAISE_PROPORTION.
    /// </summary>
    private float price_raise_proportion = 1.5f;
    /// <summary>
    /// Each stat group is built from a nested GSData object. The fuel tank and strength groups also
    /// take a current value as their first argument, while acceleration and handling get only
    /// limit, next limit, price and upgrade counter.
    /// </summary>
    protected Accelerations accelerations;
    protected Handlings handlings;
    protected FuelTanks fuelTanks;
    protected Strengths strengths;
    /// <summary>
    /// Set from FAIR by both constructors, so the initial 1 never survives construction.
    /// </summary>
    private int fair = 1;
    public int Fair
    {
        get { return fair; }
    }
    /// <summary>
    /// Reads only the first element of the list and ignores the rest; an empty list throws
    /// ArgumentOutOfRangeException. Prices are taken with GetInt here, so the server must send them
    /// as numbers.
    /// </summary>
    public BuyingCarInfoScript(List<GSData> data)
    {

        this.model_id = (ModelID)data[0].GetInt("MODEL_ID");
        current_color_id = (ColorID)data[0].GetInt("COLOR_ID");
        current_tyre_id = (TyreID)data[0].GetInt("WHEEL_ID");
        current_decal_id = (DecalID)data[0].GetInt("DECAL_ID");
        fair = (int)data[0].GetInt("FAIR");

        var tempAcceleraion = data[0].GetGSData("ACCELERATIONS");
        this.accelerations = new Accelerations((int)tempAcceleraion.GetInt("ACCELERATION_LIMIT"),
                                                    (int)tempAcceleraion.GetInt("ACCERATION_NEXT_LIMIT"),
                                                    (int)tempAcceleraion.GetInt("ACCERATION_PRICE"),
                                                    (int)tempAcceleraion.GetInt("ACCERATION_UPGRADE_COUNTER"));
        var tempHandlings = data[0].GetGSData("HANDLINGS");
        this.handlings = new Handlings((int)tempHandlings.GetInt("HANDLING_LIMIT"),
                                          (int)tempHandlings.GetInt("HANDLING_NEXT_LIMIT"),
                                          (int)tempHandlings.GetInt("HANDLING_PRICE"),
                                          (int)tempHandlings.GetInt("HANDLING_UPGRADE_COUNTER"));

        var tempFuelTanks = data[0].GetGSData("FUELTANKS");
        this.fuelTanks = new FuelTanks((int)tempFuelTanks.GetInt("FUEL"),
                                              (int)tempFuelTanks.GetInt("FUELTANK_LIMIT"),
                                              (int)tempFuelTanks.GetInt("FUELTANK_NEXT_LIMIT"),
                                              (int)tempFuelTanks.GetInt("FUELTANK_PRICE"),
                                              (int)tempFuelTanks.GetInt("FUELTANK_UPGRADE_COUNTER"));
        Game.Logging("max data fetched");

        var tempstrengths = data[0].GetGSData("STRENGTHS");
        this.strengths = new Strengths((int)tempstrengths.GetInt("STRENGTHS_VALUE"),
                                          (int)tempstrengths.GetInt("STRENGTHS_LIMIT"),
                                          (int)tempstrengths.GetInt("STRENGTHS_NEXT_LIMIT"),
                                          (int)tempstrengths.GetInt("STRENGTHS_PRICE"),
                                          (int)tempstrengths.GetInt("STRENGTHS_UPGRADE_COUNTER"));

        this.showroomPrice = (int)data[0].GetInt("SHOWROOM_PRICE");
        price_raise_proportion = (float)data[0].GetFloat("PRICE_RAISE_PROPORTION");

    }
    /// <summary>
    /// Reads the same keys as the list constructor, but every price is read with GetString and
    /// int.Parse. That covers the four stat prices and SHOWROOM_PRICE, so the payload must carry
    /// them as decimal strings; a non-numeric string throws FormatException.
    /// </summary>
    public BuyingCarInfoScript(GSData data)
    {

        this.model_id = (ModelID)data.GetInt("MODEL_ID");
        current_color_id = (ColorID)data.GetInt("COLOR_ID");
        current_tyre_id = (TyreID)data.GetInt("WHEEL_ID");
        current_decal_id = (DecalID)data.GetInt("DECAL_ID");
        fair = (int)data.GetInt("FAIR");



        var tempAcceleraion = data.GetGSData("ACCELERATIONS");
        this.accelerations = new Accelerations((int)tempAcceleraion.GetInt("ACCELERATION_LIMIT"),
                                                    (int)tempAcceleraion.GetInt("ACCERATION_NEXT_LIMIT"),
                                                    int.Parse(tempAcceleraion.GetString("ACCERATION_PRICE")),
                                                    (int)tempAcceleraion.GetInt("ACCERATION_UPGRADE_COUNTER"));
        var tempHandlings = data.GetGSData("HANDLINGS");
        this.handlings = new Handlings((int)tempHandlings.GetInt("HANDLING_LIMIT"),
                                          (int)tempHandlings.GetInt("HANDLING_NEXT_LIMIT"),
                                          int.Parse(tempHandlings.GetString("HANDLING_PRICE")),
                                          (int)tempHandlings.GetInt("HANDLING_UPGRADE_COUNTER"));

        var tempFuelTanks = data.GetGSData("FUELTANKS");
        this.fuelTanks = new FuelTanks((int)tempFuelTanks.GetInt("FUEL"),
                                              (int)tempFuelTanks.GetInt("FUELTANK_LIMIT"),
                                              (int)tempFuelTanks.GetInt("FUELTANK_NEXT_LIMIT"),
                                              int.Parse(tempFuelTanks.GetString("FUELTANK_PRICE")),
                                              (int)tempFuelTanks.GetInt("FUELTANK_UPGRADE_COUNTER"));
        Game.Logging("max data fetched");

        var tempstrengths = data.GetGSData("STRENGTHS");
        this.strengths = new Strengths((int)tempstrengths.GetInt("STRENGTHS_VALUE"),
                                          (int)tempstrengths.GetInt("STRENGTHS_LIMIT"),
                                          (int)tempstrengths.GetInt("STRENGTHS_NEXT_LIMIT"),
                                          int.Parse(tempstrengths.GetString("STRENGTHS_PRICE")),
                                          (int)tempstrengths.GetInt("STRENGTHS_UPGRADE_COUNTER"));

        this.showroomPrice = int.Parse(data.GetString("SHOWROOM_PRICE"));
        price_raise_proportion = (float)data.GetFloat("PRICE_RAISE_PROPORTION");

    }

    public ModelID Model_id
    {
        get
        {
            return this.model_id;

        }

    }

    public TyreID Current_tyre_id
    {
        get
        {
            return this.current_tyre_id;

        }

    }

    public ColorID Current_color_id
    {
        get
        {

            return this.current_color_id;
        }
    }

    public DecalID Current_decal_id
    {
        get
        {
            return this.current_decal_id;
        }
    }
    public int ShowroomPrice
    {
        get
        {
            return showroomPrice;
        }
    }

    public Accelerations Accelerations
    {
        get { return accelerations; }
    }
    public Handlings Handlings
    {
        get { return handlings; }
    }
    public FuelTanks FuelTanks
    {
        get { return fuelTanks; }
    }
    public Strengths Strengths
    {
        get { return strengths; }
    }
    /// <summary>
    /// Adds price_raise_proportion of the current price, so the new price is price × (1 +
    /// proportion), truncated toward zero by the int cast. Example: 1000 with 1.5 becomes 1000 +
    /// 1500 = 2500; 1005 with 0.1 gives 1105.5, stored as 1105. Each call compounds on the previous
    /// result.
    /// </summary>
    public void UpgradeShowroomPriceToNextLevel()
    {
        this.showroomPrice = (int)(showroomPrice + showroomPrice * price_raise_proportion);
    }
}
