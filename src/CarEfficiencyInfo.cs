/*
 * Keeps a fixed description of how far one car model's four stats can be upgraded. For each of
 * acceleration, handling, fuel tank and strength it stores a starting limit, a maximum limit, the
 * number of upgrades allowed and a price increment rate. Every value is read once from a flat
 * GSData object in the constructor and is afterwards only returned through getters, so an instance
 * never changes. CarEfficiencyInfoManager builds these from the server list and looks them up by
 * ModelID.
 */
using GameSparks.Core;
using UnityEngine;

public class CarEfficiencyInfo
{

    /// <summary>
    /// The key that CarEfficiencyInfoManager.GetCarEfficiencyInfo compares against when searching
    /// its list.
    /// </summary>
    private ModelID modelID;

    /// <summary>
    /// Each stat uses the same four fields: upgrade count, starting limit, maximum limit and price
    /// increment rate. The handling, fuel tank and strength groups below follow this layout.
    /// </summary>
    private int times_acceleration_can_upgrade;
    private int acceleration_initial_limit;
    private int acceleration_max_limit;
    private int acceleration_price_increment_rate ;


    private int times_handling_can_upgrade;
    private int handling_initial_limit;
    private int handling_max_limit ;
    private int handling_price_increment_rate ;

    private int times_fueltank_can_upgrade;
    private int fueltank_initial_limit ;
    private int fueltank_max_limit ;
    private int fueltank_price_increment_rate;

    private int times_strength_can_upgrade;
    private int strength_initial_limit;
    private int strength_max_limit;
    private int strength_price_increment_rate;

    /// <summary>
    /// Reads all 17 values from top-level keys of one object, not from nested groups as
    /// BuyingCarInfoScript does. Key prefixes are singular here, such as STRENGTH_ rather than
    /// STRENGTHS_, and must match the payload exactly.
    /// </summary>
    public CarEfficiencyInfo(GSData buyableCarInfo)
    {

        this.modelID = (ModelID)buyableCarInfo.GetInt("MODEL_ID");

        this.acceleration_initial_limit = (int)buyableCarInfo.GetInt("ACCELERATION_INITIAL_LIMIT");
        this.handling_initial_limit = (int)buyableCarInfo.GetInt("HANDLING_INITIAL_LIMIT");
        this.fueltank_initial_limit = (int)buyableCarInfo.GetInt("FUELTANK_INITIAL_LIMIT");
        this.strength_initial_limit = (int)buyableCarInfo.GetInt("STRENGTH_INITIAL_LIMIT");

        this.times_acceleration_can_upgrade = (int)buyableCarInfo.GetInt("TIMES_ACCELERATION_UPGRADE");
        this.times_handling_can_upgrade = (int)buyableCarInfo.GetInt("TIMES_HANDLING_UPGRADE");
        this.times_fueltank_can_upgrade = (int)buyableCarInfo.GetInt("TIMES_FUELTANK_UPGRADE");
        this.times_strength_can_upgrade = (int)buyableCarInfo.GetInt("TIMES_STRENGTH_UPGRADE");

        this.acceleration_max_limit = (int)buyableCarInfo.GetInt("ACCELERATION_MAX_LIMIT");
        this.handling_max_limit = (int)buyableCarInfo.GetInt("HANDLING_MAX_LIMIT");
        this.fueltank_max_limit = (int)buyableCarInfo.GetInt("FUELTANK_MAX_LIMIT");
        this.strength_max_limit = (int)buyableCarInfo.GetInt("STRENGTH_MAX_LIMIT");

        // Rates are kept as whole numbers. This class never applies them, so how they scale a
        // price is decided by whatever code reads them.
        this.acceleration_price_increment_rate = (int)buyableCarInfo.GetInt("ACCELERATION_PRICE_INCREMENT_RATE");
        this.handling_price_increment_rate = (int)buyableCarInfo.GetInt("HANDLING_PRICE_INCREMENT_RATE");
        this.fueltank_price_increment_rate = (int)buyableCarInfo.GetInt("FUELTANK_PRICE_INCREMENT_RATE");
        this.strength_price_increment_rate = (int)buyableCarInfo.GetInt("STRENGTH_PRICE_INCREMENT_RATE");
    }

    

    /// <summary>
    /// Only getters follow and no setters exist, so these values stay as the server sent them for
    /// the object's life.
    /// </summary>
    public ModelID ModelID
    {
        get
        {
            return this.modelID;
        }
    }

    public int Times_acceleration_can_upgrade
    {
        get
        {
            return this.times_acceleration_can_upgrade;
        }
    }

    public int Acceleration_initial_limit
    {
        get
        {
            return this.acceleration_initial_limit;
        }
    }

    public int Acceleration_max_limit
    {
        get
        {
            return this.acceleration_max_limit;
        }
    }

    public int Acceleration_price_increment_rate
    {
        get
        {
            return this.acceleration_price_increment_rate;
        }
    }

    public int Times_handling_can_upgrade
    {
        get
        {
            return this.times_handling_can_upgrade;
        }
    }

    public int Handling_initial_limit
    {
        get
        {
            return this.handling_initial_limit;
        }
    }

    public int Handling_max_limit
    {
        get
        {
            return this.handling_max_limit;
        }
    }

    public int Handling_price_increment_rate
    {
        get
        {
            return this.handling_price_increment_rate;
        }
    }

    public int Times_fueltank_can_upgrade
    {
        get
        {
            return this.times_fueltank_can_upgrade;
        }
    }

    public int Fueltank_initial_limit
    {
        get
        {
            return this.fueltank_initial_limit;
        }
    }

    public int Fueltank_max_limit
    {
        get
        {
            return this.fueltank_max_limit;
        }
    }

    public int Fueltank_price_increment_rate
    {
        get
        {
            return this.fueltank_price_increment_rate;
        }
    }

    public int Times_strength_can_upgrade
    {
        get
        {
            return this.times_strength_can_upgrade;
        }
    }

    public int Strength_initial_limit
    {
        get
        {
            return this.strength_initial_limit;
        }
    }

    public int Strength_max_limit
    {
        get
        {
            return this.strength_max_limit;
        }
    }

    public int Strength_price_increment_rate
    {
        get
        {
            return this.strength_price_increment_rate;
        }
    }
}
