/*
 * Holds one car model's six tyre prices, read once from a GSData object in the constructor and
 * exposed read-only afterwards.
 */
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

/// <summary>
/// Tyre prices for one model, read from the Type1 to Type6 keys. A missing key makes the cast
/// throw InvalidOperationException.
/// </summary>
public class WheelPriceInfo
{
    private ModelID modelID;
    private int tyre1Price;
    private int tyre2Price;
    private int tyre3Price;
    private int tyre4Price;
    private int tyre5Price;
    private int tyre6Price;

    public WheelPriceInfo(GSData wheelPriceInfo)
    {
        // A missing MODEL_ID makes this cast throw InvalidOperationException as well, and any
        // number is cast to ModelID without a range check.
        modelID = (ModelID)wheelPriceInfo.GetInt("MODEL_ID");
        // Tyre1Price to Tyre6Price match TyreID Type1 to Type6 by name only; this class has no
        // lookup by TyreID, so callers choose the property themselves.
        tyre1Price = (int)wheelPriceInfo.GetInt("Type1");
        tyre2Price = (int)wheelPriceInfo.GetInt("Type2");
        tyre3Price = (int)wheelPriceInfo.GetInt("Type3");
        tyre4Price = (int)wheelPriceInfo.GetInt("Type4");
        tyre5Price = (int)wheelPriceInfo.GetInt("Type5");
        tyre6Price = (int)wheelPriceInfo.GetInt("Type6");
    }


    public ModelID ModelID
    {
        get
        {
            return modelID;
        }
    }

    public int Tyre1Price
    {
        get
        {
            return tyre1Price;
        }
    }

    public int Tyre2Price
    {
        get
        {
            return tyre2Price;
        }
    }

    public int Tyre3Price
    {
        get
        {
            return tyre3Price;
        }
    }

    public int Tyre4Price
    {
        get
        {
            return tyre4Price;
        }
    }

    public int Tyre5Price
    {
        get
        {
            return tyre5Price;
        }
    }

    public int Tyre6Price
    {
        get
        {
            return tyre6Price;
        }
    }
}
