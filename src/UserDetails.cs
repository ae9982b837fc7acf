/*
 * Keeps the player's profile for the whole session in one object that survives scene loads. Awake
 * keeps the first instance as the shared static and destroys any later copy. SetUserDetailsOnLogin
 * fills the fields from a login event's USER_DETAILS data, and the properties hand those values to
 * the rest of the game. Setting Balance or the selected car changes only the local copy;
 * UpdateBalanceOnServer and UpdateSelectedCarIDOnServer send a value to the server as a durable
 * event and only log a failure. Until login data is read, the fields hold empty defaults and
 * FbInviteDetailsManager is null.
 */
using UnityEngine;
using System;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Requests;

/// <summary>
/// The player's profile, loaded from the server's USER_DETAILS and kept across scenes. Changes are
/// sent back as durable events.
/// </summary>
public class UserDetails : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake, so it stays null until that object has woken.
    /// </summary>
    public static UserDetails instance;

    int balance;
    string user_id = string.Empty;
    string car_id_select_to_drive = string.Empty;
    int fuelCostPerUnit;
    int show_invites_mandatory;
    /// <summary>
    /// Placeholders until login data carries a CCARD_DETAILS or INSURANCE_DETAILS part; a login
    /// without that part keeps the previous values.
    /// </summary>
    CardDetails cardDetails = new CardDetails(0, 0, 0, false);
    InsuranceDetails insuranceDetails = new InsuranceDetails(0, DateTime.Now, DateTime.Now, false);
    FBInviteDetailsManager fbInviteDetailsManager;

    /// <summary>
    /// Day of the month the one-day unlimited wallet was bought; the store saves it in PlayerPrefs.
    /// </summary>
    public int unlimitedWalletPurchaseDay;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Returning here stops a duplicate, such as one in a reloaded scene, from replacing
            // the instance or reading PlayerPrefs again.
            DestroyImmediate(gameObject);
            return;
        }
        unlimitedWalletPurchaseDay = PlayerPrefs.GetInt("UnlimitedWalletPurchaseDay", 0);
    }

    /// <summary>
    /// Reads ScriptData "USER_DETAILS". The card and insurance parts use the attribute names of
    /// USER_CCARD_DETAILS_SET and USER_INSURANCE_DETAILS_SET.
    /// </summary>
    public void SetUserDetailsOnLogin(LogEventResponse response)
    {
        // If ScriptData is null, this call throws; a missing USER_DETAILS leaves every field as it
        // was.
        GSData data = response.ScriptData.GetGSData("USER_DETAILS");
        if (data == null)
        {
            return;
        }
        // Each missing key falls back to an empty string or zero instead of keeping the earlier
        // value.
        user_id = data.GetString("FB_USER_ID") ?? string.Empty;
        balance = data.GetInt("BALANCE") ?? 0;
        car_id_select_to_drive = data.GetString("SELECTED_CAR_ID") ?? string.Empty;
        fuelCostPerUnit = data.GetInt("FUEL_COST_PER_UNIT") ?? 0;
        show_invites_mandatory = data.GetInt("SHOW_INVITES_MANDATORY") ?? 0;
        GSData card = data.GetGSData("CCARD_DETAILS");
        if (card != null)
        {
            // AVAILABLE counts as true only when it is exactly 1; a missing value gives false,
            // because a null int? never equals 1.
            cardDetails = new CardDetails(card.GetInt("LIMIT") ?? 0, card.GetInt("INCREASE_LIMIT_BY") ?? 0, card.GetInt("VALUE") ?? 0, card.GetInt("AVAILABLE") == 1);
        }
        GSData insurance = data.GetGSData("INSURANCE_DETAILS");
        if (insurance != null)
        {
            // DateTime.Parse throws when START_DATE or END_DATE is missing or unreadable, and by
            // then the card details have already been replaced.
            insuranceDetails = new InsuranceDetails(insurance.GetInt("DAYS") ?? 0, DateTime.Parse(insurance.GetString("START_DATE")), DateTime.Parse(insurance.GetString("END_DATE")), insurance.GetInt("AVAILABLE") == 1);
        }
        // Each login that has USER_DETAILS replaces the previous manager with a new one.
        fbInviteDetailsManager = new FBInviteDetailsManager();
    }

    public void UpdateBalanceOnServer(int amount)
    {
        // Only the amount is sent; the local Balance is not touched here, so callers must set it
        // themselves, and a failed send is only logged.
        new LogEventRequest().SetDurable(true).SetEventKey("USER_BALANCE_SET")
            .SetEventAttribute("BALANCE", amount).Send((response) =>
            {
                if (response.HasErrors)
                {
                    Game.LoggingError("USER_BALANCE_SET failed");
                }
            });
    }

    public void UpdateSelectedCarIDOnServer(string car_id)
    {
        new LogEventRequest().SetDurable(true).SetEventKey("USER_SELECTED_CAR_SET")
            .SetEventAttribute("SELECTED_CAR_ID", car_id).Send((response) =>
            {
                if (response.HasErrors)
                {
                    Game.LoggingError("USER_SELECTED_CAR_SET failed");
                }
            });
    }

    public int Balance
    {
        get { return balance; }
        set { balance = value; }
    }

    public string User_id
    {
        get { return user_id; }
    }

    public string Car_id_select_to_drive
    {
        get { return car_id_select_to_drive; }
        set { car_id_select_to_drive = value; }
    }

    public int FuelCostPerUnit
    {
        get { return fuelCostPerUnit; }
    }

    public int Show_invites_mandatory
    {
        get { return show_invites_mandatory; }
    }

    public CardDetails CardDetails
    {
        get { return cardDetails; }
    }

    public InsuranceDetails InsuranceDetails
    {
        get { return insuranceDetails; }
    }

    public FBInviteDetailsManager FbInviteDetailsManager
    {
        get { return fbInviteDetailsManager; }
    }
}
