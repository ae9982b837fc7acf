/*
 * Holds one model's prices for six colour options, read once from a GameSparks object with the
 * keys MODEL_ID and Type1 to Type6. The values cannot be changed afterwards.
 */
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

public class ColorPriceInfo
{
    private ModelID modelID;
    private int color1Price;
    private int color2Price;
    private int color3Price;
    private int color4Price;
    private int color5Price;
    private int color6Price;

    public ColorPriceInfo(GSData colorPriceInfo)
    {
        // Each cast from the nullable GetInt result throws InvalidOperationException when its key
        // is missing, so all seven keys must be present. Color1Price comes from Type1, and so on.
        modelID = (ModelID)colorPriceInfo.GetInt("MODEL_ID");
        color1Price = (int)colorPriceInfo.GetInt("Type1");
        color2Price = (int)colorPriceInfo.GetInt("Type2");
        color3Price = (int)colorPriceInfo.GetInt("Type3");
        color4Price = (int)colorPriceInfo.GetInt("Type4");
        color5Price = (int)colorPriceInfo.GetInt("Type5");
        color6Price = (int)colorPriceInfo.GetInt("Type6");
    }


    public ModelID ModelID
    {
        get
        {
            return modelID;
        }
    }

    public int Color1Price
    {
        get
        {
            return color1Price;
        }
    }

    public int Color2Price
    {
        get
        {
            return color2Price;
        }
    }

    public int Color3Price
    {
        get
        {
            return color3Price;
        }
    }

    public int Color4Price
    {
        get
        {
            return color4Price;
        }
    }

    public int Color5Price
    {
        get
        {
            return color5Price;
        }
    }

    public int Color6Price
    {
        get
        {
            return color6Price;
        }
    }
}
