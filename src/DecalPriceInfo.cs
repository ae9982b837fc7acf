/*
 * Stores one model's prices for six decal options, taken from a GameSparks object's MODEL_ID and
 * Type1 through Type6 entries. The prices can only be read.
 */
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

public class DecalPriceInfo
{
    private ModelID modelID;
    private int decal1Price;
    private int decal2Price;
    private int decal3Price;
    private int decal4Price;
    private int decal5Price;
    private int decal6Price;

    public DecalPriceInfo(GSData decalPriceInfo)
    {
        // GetInt returns a nullable int, and casting it throws InvalidOperationException when the
        // key is missing, so the object must carry all seven keys. Decal1Price comes from Type1,
        // Decal2Price from Type2, and so on.
        modelID = (ModelID)decalPriceInfo.GetInt("MODEL_ID");
        decal1Price = (int)decalPriceInfo.GetInt("Type1");
        decal2Price = (int)decalPriceInfo.GetInt("Type2");
        decal3Price = (int)decalPriceInfo.GetInt("Type3");
        decal4Price = (int)decalPriceInfo.GetInt("Type4");
        decal5Price = (int)decalPriceInfo.GetInt("Type5");
        decal6Price = (int)decalPriceInfo.GetInt("Type6");
    }


    public ModelID ModelID
    {
        get
        {
            return modelID;
        }
    }

    public int Decal1Price
    {
        get
        {
            return decal1Price;
        }
    }

    public int Decal2Price
    {
        get
        {
            return decal2Price;
        }
    }

    public int Decal3Price
    {
        get
        {
            return decal3Price;
        }
    }

    public int Decal4Price
    {
        get
        {
            return decal4Price;
        }
    }

    public int Decal5Price
    {
        get
        {
            return decal5Price;
        }
    }

    public int Decal6Price
    {
        get
        {
            return decal6Price;
        }
    }
}
