/*
 * xUnit tests that play the city scene as a player would and check the taxi, the UI texts, the
 * balance and the requests sent to the server. Each test starts through City, which can first
 * rewrite one or more of the server's example answers through Answer or UserDetail. It then gives
 * input commands with Play.Do and advances time with "wait" or with Until, which steps the game
 * frame by frame. The route helpers ReverseTo, GoToRepairShop and PickUpPassenger1 build on Until,
 * so their time limits bound how long a test may search before it fails. Taxi and Z read the
 * current TaxiCarScript.instance on each use, so they follow whatever taxi the scene holds at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Facebook.MiniJSON;
using Facebook.Unity;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests
{
    static TaxiCarScript Taxi
    {
        get { return TaxiCarScript.instance; }
    }

    /// <summary>
    /// Accelerating from the start raises this value and reversing lowers it, and the positional
    /// checks below depend on that.
    /// </summary>
    static float Z
    {
        get { return Taxi.transform.position.z; }
    }

    /// <summary>The returning player in the city; data changes the server's answers before sign-in.</summary>
    static void City(Action data = null)
    {
        Play.Start();
        // With no argument the example answers stay as they are.
        data?.Invoke();
        Host.Wait(4);
        Play.Do("click PlayButton", "wait 0.1");
    }

    /// <summary>The example's answer to an event, changed, given to the server.</summary>
    static void Answer(string eventKey, Action<Dictionary<string, object>> change)
    {
        // MiniJSON gives objects as Dictionary<string, object>, arrays as List<object> and whole
        // numbers as long. That is why the casts are needed here and why the tests set values such
        // as 2L.
        var all = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(GSServer.DataFile));
        // A missing event key throws KeyNotFoundException.
        var answer = (Dictionary<string, object>)all[eventKey];
        change(answer);
        GSServer.SetData(eventKey, answer);
    }

    /// <summary>
    /// Walks down nested objects one key at a time and returns the innermost one, so writing into
    /// the result changes the answer itself. For example, Part(a, "USER_DETAILS", "CCARD_DETAILS")
    /// is a["USER_DETAILS"]["CCARD_DETAILS"]. A missing key throws, and a value that is not an
    /// object fails the cast.
    /// </summary>
    static Dictionary<string, object> Part(Dictionary<string, object> data, params string[] keys)
    {
        foreach (string key in keys)
        {
            data = (Dictionary<string, object>)data[key];
        }
        return data;
    }

    /// <summary>
    /// Give values in the form MiniJSON would produce: long for numbers (150L) and strings for
    /// dates.
    /// </summary>
    static void UserDetail(string part, string key, object value)
    {
        Answer("USER_DETAILS_GET", a => Part(a, "USER_DETAILS", part)[key] = value);
    }

    /// <summary>Runs the game until the object shows.</summary>
    static void Until(string name, float seconds = 30f)
    {
        // Runs at most seconds / Host.FixedStep steps and stops as soon as the object shows. With
        // a step of 0.02, the default 30 s allows 1500 steps.
        for (int i = 0; i < seconds / Host.FixedStep && !Play.Shows(name); i++)
        {
            Host.Step();
        }
        // A timeout becomes a failure that names the object, so the next command never acts on an
        // object that is not there.
        Assert.True(Play.Shows(name), name + " did not show");
    }

    /// <summary>
    /// Braking from a standstill drives the taxi backwards, so this reverses until the button
    /// appears and then lets go.
    /// </summary>
    static void ReverseTo(string button)
    {
        Play.Do("press BrakePedal");
        Until(button);
        Play.Do("release BrakePedal");
    }

    /// <summary>Reverses past the petrol pump to the repair shop's forecourt.</summary>
    static void GoToRepairShop()
    {
        // The petrol pump comes first on the way back. Its popup is opened and shut before the
        // taxi reverses on to the repair shop.
        ReverseTo("PetrolPumpButton");
        Play.Do("click PetrolPumpButton", "click PetrolPumpCloseButton");
        ReverseTo("AutoRepairButton");
    }

    /// <summary>Drives into Passenger1 once he waits and accepts his fare.</summary>
    static int PickUpPassenger1()
    {
        // The long limit gives Passenger1 time to reach his waiting spot; driving forward then
        // reaches him.
        Until("Passenger1WaitingEffect", 130f);
        Play.Do("press AcceleratePedal");
        Until("PickupPopup");
        Play.Do("release AcceleratePedal", "click AcceptFareButton");
        // Returns the fare held right after accepting, for later tests to compare against.
        return Taxi.fairAmount;
    }

    [Fact]
    public void TaxiShowsSelectedCarsModelColourDecalAndTyres()
    {
        // Picks car model 2 with colour 3, wheel 2 and decal 4 in the first garage car, as longs
        // because the JSON numbers are long.
        City(() => Answer("MY_GARAGE_GET", a =>
        {
            var car = (Dictionary<string, object>)((List<object>)Part(a, "MY_GARAGE")["cars"])[0];
            car["MODEL_ID"] = 2L;
            car["COLOR_ID"] = 3L;
            car["WHEEL_ID"] = 2L;
            car["DECAL_ID"] = 4L;
        }));
        Assert.False(Play.Shows("TaxiModel0"));
        Assert.True(Play.Shows("TaxiModel2"));
        Assert.Equal("SeaGreen", Play.Get<MeshRenderer>("TaxiModel2Body").material.mainTexture.name);
        Assert.True(Play.Shows("TaxiModel2Decals"));
        Assert.Equal("DecalType4", Play.Get<MeshRenderer>("TaxiModel2DecalRight").material.mainTexture.name);
        // Wheel ID 2 appears as tyre Type3, so the tyre type numbers run one above the wheel ID.
        Assert.True(Play.Shows("TaxiModel2TyreBackLeftType3"));
        Assert.False(Play.Shows("TaxiModel2TyreBackLeftType1"));
    }

    [Fact]
    public void PedalsWheelFuelAndHud()
    {
        City();
        // Switches to touch control through the settings, so the steering wheel is on screen for
        // the drag.
        Play.Do("click PauseButton", "click SettingsButton", "click TouchControlToggle", "click SettingCloseButton");
        Play.Do("press SteeringWheel", "drag SteeringWheel 100 0", "wait 0.5");
        // Turning scales with speed: a stopped taxi does not turn.
        Assert.Equal(0f, Taxi.transform.eulerAngles.y);
        Play.Do("press AcceleratePedal", "wait 2");
        Assert.InRange(Taxi.speed, 3.9f, 4.1f);
        Assert.InRange(Taxi.transform.eulerAngles.y, 10f, 90f);
        Assert.True(Taxi.transform.position.x > 0f);
        Play.Do("release SteeringWheel", "release AcceleratePedal", "press BrakePedal", "wait 0.5");
        // Speed rose to about 4 in 2 s, which is about 2 a second. Half a second of braking takes
        // about 2 off, which is about 4 a second. Two more seconds of braking take the taxi into
        // reverse.
        Assert.InRange(Taxi.speed, 1.9f, 2.1f);
        Play.Do("wait 2");
        Assert.True(Taxi.speed < 0f);
        Play.Do("release BrakePedal", "wait 1");
        Assert.Equal(0f, Taxi.speed);
        // The fuel meter shows the fraction of the tank that is full, so 49 of 50 reads 0.98.
        Assert.Equal(Taxi.PetrolInTank / Taxi.PetrolTankLimit, Play.Get<Slider>("FuelMeter").value);
        Assert.True(Taxi.PetrolInTank < 50f);
        Assert.Equal("$" + Play.Balance, Play.Text("BalanceText"));
        Assert.Equal(1f, Play.Get<Slider>("DamageMeter").value);
    }

    [Fact]
    public void Driving_BurnsFuelWithDistance()
    {
        City();
        Play.Do("press AcceleratePedal", "wait 3", "release AcceleratePedal", "wait 3");
        // far is the turning point. If the run starts at Z 0, the path covers far forward and far
        // − Z back, 2·far − Z in all. For example, far 20 and a final Z of 12 give 28 units, which
        // leaves 50 − 0.7 = 49.3.
        float far = Z;
        Play.Do("press BrakePedal", "wait 2", "release BrakePedal", "wait 2");
        // 0.025 a unit, forward and back alike
        Assert.Equal(50f - 0.025f * (2 * far - Z), Taxi.PetrolInTank, 2);
    }

    [Fact]
    public void Driving_CarInRearDetectorStopsReverse()
    {
        City();
        GoToRepairShop();
        Play.Do("click AutoRepairButton", "click AutoRepairCloseButton", "press BrakePedal", "wait 8");
        // AICar2 (z -48..-44) meets the rear detector (reaching 3.1 behind) before the body (1.5 behind).
        Assert.InRange(Z, -41.2f, -40.6f);
        // The taxi stops at AICar2's near edge plus the detector's reach: −44 + 3.1 = −40.9. A
        // second later Z is unchanged and health is still 100, so the detector stopped the taxi
        // before any collision.
        float z = Z;
        Play.Do("wait 1");
        Assert.Equal(z, Z);
        Assert.Equal(100f, Taxi.carHealth);
    }

    [Fact]
    public void PassengerPickupQuotesFareAndStartsNavigator()
    {
        City();
        Until("Passenger1WaitingEffect", 130f);
        HumanScript man = Play.Get<HumanScript>("Passenger1");
        Transform destination = man.destination;
        // The quoted fare is the car's Fair rate times the distance, which the int cast cuts to
        // whole units. A rate of 2 and 37.8 units give 2 × 37 = 74.
        float distance = Vector3.Distance(man.transform.position, destination.position);
        CarInfoScript car = MyGarageManager.instance.CarSelectedToDrive;
        int fare = car.Fair * (int)distance;
        Play.Do("press AcceleratePedal");
        Until("PickupPopup");
        Assert.Equal("Earned $" + fare, Play.Text("PickupFareText"));
        Assert.Equal(destination.name, Play.Text("PickupDestinationText"));
        Play.Do("release AcceleratePedal", "click AcceptFareButton");
        Assert.False(Play.Shows("PickupPopup"));
        Assert.False(Play.Shows("Passenger1"));
        Assert.True(Play.Shows("NavigationArrow"));
        Assert.True(Play.Shows(destination.name + "MapIcon"));
        Assert.Equal(TaxiState.Hired, Taxi.currentTaxiState);
        Assert.Equal("Fair: $" + fare, Play.Text("FareText"));
        // time = distance / (acceleration limit / 10 / 0.5)
        Assert.Equal(distance / (car.Accelerations.Acceleration_limit / 10f / 0.5f), Taxi.timeToReach, 1);
    }

    [Fact]
    public void Pickup_RejectLetsPassengerGo()
    {
        City();
        Until("Passenger1WaitingEffect", 130f);
        Play.Do("press AcceleratePedal");
        Until("PickupPopup");
        // The accelerator is still held, so after the rejection the taxi drives on and Z grows by
        // more than 1 within a second.
        Play.Do("click RejectFareButton");
        Assert.False(Play.Shows("PickupPopup"));
        Assert.False(Play.Shows("Passenger1WaitingEffect"));
        Assert.Equal(PassengerState.WALKINGONFOOTPATH, Play.Get<HumanScript>("Passenger1").currentPassengerState);
        Assert.Equal(TaxiState.FreeToHire, Taxi.currentTaxiState);
        float z = Z;
        Play.Do("wait 1");
        Assert.True(Z > z + 1f);
    }

    [Fact]
    public void TimerCountsDownThenFareDropsEveryFiveSeconds()
    {
        City();
        int fare = PickUpPassenger1();
        // The timer shows the whole seconds of timeToReach, so 17.6 s shows 00:00:17. This format
        // assumes less than a minute.
        int seconds = (int)Taxi.timeToReach;
        Assert.Equal("Timer: 00:00:" + seconds.ToString("00"), Play.Text("TimerText"));
        Assert.Equal(Color.white, Play.Get<Text>("TimerText").color);
        // With 4 s left, the text has turned red.
        Play.Do("wait " + (seconds - 4));
        Assert.Equal("Timer: 00:00:04", Play.Text("TimerText"));
        Assert.Equal(Color.red, Play.Get<Text>("TimerText").color);
        // About 1 s after the timer runs out, the fare is still the same. The first drop of 1
        // comes 5 s after the timer runs out, with a "Bonus -1+" bubble.
        Play.Do("wait 5");
        Assert.Equal(fare, Taxi.fairAmount);
        Play.Do("wait 5");
        Assert.Equal(fare - 1, Taxi.fairAmount);
        Assert.Equal("Fair: $" + (fare - 1), Play.Text("FareText"));
        Assert.Equal("Bonus -1+", Play.Text("ScoreBubble(Clone)"));
        // Starting from 1, two more drops would reach −1, but the fare stops at 0.
        Taxi.fairAmount = 1;
        Play.Do("wait 10.1");
        Assert.Equal(0, Taxi.fairAmount);
    }

    [Fact]
    public void DropOffPaysFareAndFreesTaxi()
    {
        City();
        // Each marker keeps only its second drop point, so Passenger1 always gets out at the same
        // point and the DropPointRight check below always holds. A marker with fewer than two
        // points throws here.
        foreach (DestinationMarker marker in UnityEngine.Object.FindObjectsOfType(typeof(DestinationMarker)))
        {
            marker.dropPoint = new[] { marker.dropPoint[1] };
        }
        int fare = PickUpPassenger1();
        int balance = Play.Balance;
        int drops = Game.PickAndDrops;
        Play.Do("press AcceleratePedal");
        Until("DropOffPopup");
        Assert.Equal(balance + fare, Play.Balance);
        // The value is cast to long so it matches the boxed long read back from the sent request;
        // an int would not equal it.
        Assert.Equal((long)(balance + fare), Play.Sent("USER_BALANCE_SET")["BALANCE"]);
        Assert.Equal("Fare $" + fare, Play.Text("DropOffFareText"));
        Assert.Equal(drops + 1, Game.PickAndDrops);
        Assert.Equal(TaxiState.FreeToHire, Taxi.currentTaxiState);
        Assert.True(Play.Shows("Passenger1"));
        Assert.EndsWith("DropPointRight", Play.Get<PedestrianObject>("Passenger1").m_currentNode.name);
        Assert.False(Play.Shows("NavigationArrow"));
        // The meter and the distance count every frame's move, however short.
        Assert.True(Taxi.metervalue > 10f && Game.TotalDistanceTravel > Taxi.metervalue);
        Play.Do("click DropOffCloseButton", "wait 1");
        Assert.False(Play.Shows("DropOffPopup"));
        // The accelerator is still held, so once the popup closes the taxi moves off again.
        Assert.True(Taxi.speed > 0f);
    }

    [Fact]
    public void LateDropOffPaysWhatIsLeftOfTheFare()
    {
        City();
        int fare = PickUpPassenger1();
        // Waiting timeToReach + 5.1 s passes the first 5-second overtime drop, so the fare is 1
        // less.
        Play.Do("wait " + (Taxi.timeToReach + 5.1f));
        Assert.Equal(fare - 1, Taxi.fairAmount);
        int balance = Play.Balance;
        Play.Do("press AcceleratePedal");
        Until("DropOffPopup");
        // The 8 s drive to the destination costs 1 more.
        Assert.Equal(balance + fare - 2, Play.Balance);
    }

    [Fact]
    public void CopFineDamagesAndIsPaidInCash()
    {
        City();
        int balance = Play.Balance;
        Play.Do("press AcceleratePedal");
        Until("CopFinePopup");
        // 10 for the AI car grazed on the way, 10 for the cop
        Assert.Equal(80f, Taxi.carHealth);
        Assert.True(Play.Shows("HitDamageEffect"));
        // The pedal stays held. After a second's rest Z is noted, and once the fine is paid the
        // taxi drives on more than 20 units.
        Play.Do("wait 1");
        float z = Z;
        Play.Do("click CopPayCashButton");
        Assert.False(Play.Shows("CopFinePopup"));
        Assert.Equal(balance - Game.copFineAmount, Play.Balance);
        Assert.Equal((long)Play.Balance, Play.Sent("USER_BALANCE_SET")["BALANCE"]);
        Play.Do("wait 8");
        // Driving resumes up to the dead end, where the front rays meet Building1's zone (z 187).
        Assert.InRange(Z, 184.9f, 185.5f);
        Assert.True(Z > z + 20f);
    }

    [Fact]
    public void CopFine_CardLimitWalletAndLowCash()
    {
        // A card holding 150 pays the fine and is left with 50, so the fine is 100 here. A second
        // card payment of 100 is refused.
        City(() => UserDetail("CCARD_DETAILS", "VALUE", 150L));
        int balance = Play.Balance;
        // Opens the cop fine popup straight away, without driving into the cop.
        Play.Do("click GameUIController ShowCopFinePopUp");
        Assert.False(Play.Shows("CardLockImage"));
        Assert.True(Play.Shows("WalletLockImage"));
        // While the wallet is locked, clicking it does nothing and the popup stays open.
        Play.Do("click CopPayWalletButton");
        Assert.True(Play.Shows("CopFinePopup"));
        Play.Do("click CopPayCardButton");
        Assert.False(Play.Shows("CopFinePopup"));
        Assert.Equal(50, UserDetails.instance.CardDetails.Card_available_balance);
        Assert.Equal(50L, Play.Sent("USER_CCARD_DETAILS_SET")["VALUE"]);
        Assert.Equal(balance, Play.Balance);
        Play.Do("click GameUIController ShowCopFinePopUp", "click CopPayCardButton");
        Assert.True(Play.Shows("LowFundsPopup"));
        Assert.False(Play.Shows("CopFinePopup"));
        Assert.Equal(50, UserDetails.instance.CardDetails.Card_available_balance);
        // One less than the fine in cash brings the low-funds popup, and the balance stays the
        // same.
        UserDetails.instance.Balance = Game.copFineAmount - 1;
        Play.Do("click LowFundsCloseButton", "click GameUIController ShowCopFinePopUp", "click CopPayCashButton");
        Assert.True(Play.Shows("LowFundsPopup"));
        Assert.Equal(Game.copFineAmount - 1, Play.Balance);
        // The wallet unlocks when unlimitedWalletPurchaseDay equals today's day of the month.
        // Paying by wallet does not touch the cash balance.
        UserDetails.instance.unlimitedWalletPurchaseDay = DateTime.Now.Day;
        Play.Do("click LowFundsCloseButton", "click GameUIController ShowCopFinePopUp");
        Assert.False(Play.Shows("WalletLockImage"));
        Play.Do("click CopPayWalletButton");
        Assert.False(Play.Shows("CopFinePopup"));
        Assert.Equal(Game.copFineAmount - 1, Play.Balance);
    }

    [Fact]
    public void CrashWithoutHealthCallsTowToRepairShop()
    {
        City();
        // At 10 health the first crash takes the taxi to 0, and the tow van comes instead of a
        // fine.
        Taxi.carHealth = 10f;
        int balance = Play.Balance;
        Play.Do("press AcceleratePedal");
        Until("TowVanPopup");
        Assert.Equal(0f, Taxi.carHealth);
        Assert.True(Play.Shows("HitCompleteEffect"));
        Assert.Equal("Tow Charge : " + Game.TowingAmount, Play.Text("TowChargeText"));
        float z = Z;
        Play.Do("wait 1");
        // While the tow popup is up the taxi stays still, even with the accelerator held.
        Assert.Equal(z, Z);
        Play.Do("release AcceleratePedal", "click TowPayButton");
        Assert.False(Play.Shows("TowVanPopup"));
        Assert.Equal(balance - Game.TowingAmount, Play.Balance);
        // Paying the tow moves the taxi to a fixed spot at the repair shop and opens its popup.
        Assert.Equal(new Vector3(271.7479f, 0f, 29f), Taxi.transform.position);
        Assert.True(Play.Shows("AutoRepairPopup"));
    }

    [Fact]
    public void Pickup_EveryDestinationCanBeDrawn()
    {
        City();
        DestinationController places = Play.Get<DestinationController>("Destinations");
        Transform passenger = Host.FindAny("Passenger1").transform;
        HashSet<string> drawn = new HashSet<string>();
        // GetDestination is random, so this samples 200 draws: each entry of places.destination
        // must come up at least once. Two destinations with the same name would also make the
        // count fall short.
        for (int i = 0; i < 200; i++)
        {
            drawn.Add(places.GetDestination(passenger).name);
        }
        Assert.Equal(places.destination.Length, drawn.Count);
    }

    [Fact]
    public void Tow_OutOfFuelGoesToPumpWithBuildingBehind()
    {
        City();
        // At 0.025 a unit, 1.2 of fuel lasts 48 units, so the tank runs dry on the way and the tow
        // follows.
        Taxi.PetrolInTank = 1.2f;
        Play.Do("press AcceleratePedal");
        Until("TowVanPopup");
        Play.Do("release AcceleratePedal", "click TowPayButton");
        Assert.Equal(new Vector3(-54.25f, 0f, 466.8f), Taxi.transform.position);
        Assert.True(Play.Shows("PetrolPumpPopup"));
        // Two cash shots of 5 take the tank from empty to 10.
        Play.Do("click FuelItButton", "click PayCashButton", "click PayCashButton", "click PaymentCloseButton");
        Assert.Equal(10f, Taxi.PetrolInTank);
        // Reversing from the pump stops where the rear rays reach the building: 462.8 + 2 = 464.8.
        Play.Do("press BrakePedal", "wait 3");
        // The rear rays (2 long) meet the station building's zone, which ends at z 462.8.
        Assert.InRange(Z, 464.6f, 464.9f);
    }

    [Fact]
    public void Tow_NeedsTheWholeCharge()
    {
        City();
        Taxi.carHealth = 10f;
        // One short of the tow charge: the payment fails and the balance is unchanged.
        UserDetails.instance.Balance = Game.TowingAmount - 1;
        Play.Do("press AcceleratePedal");
        Until("TowVanPopup");
        Play.Do("click TowPayButton");
        Assert.True(Play.Shows("LowFundsPopup"));
        Assert.Equal(Game.TowingAmount - 1, Play.Balance);
    }

    [Fact]
    public void PetrolPumpFillsFiveUnitsForCash()
    {
        City();
        ReverseTo("PetrolPumpButton");
        Taxi.PetrolInTank = 40f;
        int balance = Play.Balance;
        // A car passing through the forecourt while the taxi waits leaves the button showing.
        GameObject car = new GameObject("PassingCar");
        car.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
        car.transform.position = new Vector3(4f, 0f, -14f);
        Play.Do("wait 0.1");
        // The box arrives for one 0.1 s wait and then moves well away, so it both enters and
        // leaves the forecourt before the click.
        car.transform.position = new Vector3(40f, 0f, -14f);
        Play.Do("wait 0.1");
        Play.Do("click PetrolPumpButton");
        Assert.True(Play.Shows("PetrolPumpPopup"));
        Play.Do("click FuelItButton");
        Assert.True(Play.Shows("ModeOfPaymentPopup"));
        Play.Do("click PayCashButton");
        // One cash shot adds 5 units for 5, which is 1 a unit.
        Assert.Equal(45f, Taxi.PetrolInTank);
        Assert.Equal(balance - 5, Play.Balance);
        Assert.Equal((long)(balance - 5), Play.Sent("USER_BALANCE_SET")["BALANCE"]);
    }

    [Fact]
    public void Petrol_LastShotFillsWhatIsLeftThenFullOrShort()
    {
        City();
        ReverseTo("PetrolPumpButton");
        Taxi.PetrolInTank = 38f;
        int balance = Play.Balance;
        // From 38, two shots of 5 reach 48 and the third fills only the last 2. That is 12 paid in
        // all, so a short shot costs only what it fills.
        Play.Do("click PetrolPumpButton", "click FuelItButton", "click PayCashButton", "click PayCashButton", "click PayCashButton");
        Assert.Equal(50f, Taxi.PetrolInTank);
        Assert.Equal(balance - 12, Play.Balance);
        Play.Do("click PayCashButton");
        Assert.Equal("Tank  is  already  full", Play.Text("PaymentMessageText"));
        Assert.Equal(balance - 12, Play.Balance);
        Taxi.PetrolInTank = 40f;
        // A balance of 4 is less than the 5 a shot costs at 40, so nothing is filled or paid.
        UserDetails.instance.Balance = 4;
        Play.Do("click PaymentCloseButton", "click PetrolPumpButton", "click FuelItButton", "click PayCashButton");
        Assert.True(Play.Shows("LowFundsPopup"));
        Assert.Equal(40f, Taxi.PetrolInTank);
        Assert.Equal(4, Play.Balance);
    }

    [Fact]
    public void Petrol_CardSwipeAndLimitWalletOnlyOnPurchaseDay()
    {
        // A card holding 7 pays for one shot of 5 and is left with 2, which is too little for the
        // next shot.
        City(() => UserDetail("CCARD_DETAILS", "VALUE", 7L));
        ReverseTo("PetrolPumpButton");
        Taxi.PetrolInTank = 30f;
        int balance = Play.Balance;
        Play.Do("click PetrolPumpButton", "click FuelItButton");
        // Insurance does not cover petrol, and the wallet stays locked because today is not the
        // purchase day.
        Assert.False(Play.Get<Button>("PayInsuranceButton").interactable);
        Assert.False(Play.Get<Button>("PayWalletButton").interactable);
        Play.Do("click PayCardButton");
        Assert.Equal(35f, Taxi.PetrolInTank);
        Assert.Equal(2L, Play.Sent("USER_CCARD_DETAILS_SET")["VALUE"]);
        Play.Do("click PayCardButton");
        Assert.True(Play.Shows("LowFundsPopup"));
        Assert.Equal(35f, Taxi.PetrolInTank);
        Assert.Equal(2, UserDetails.instance.CardDetails.Card_available_balance);
        UserDetails.instance.unlimitedWalletPurchaseDay = DateTime.Now.Day;
        // On the purchase day the wallet fills the whole tank at once, from 35 to 50, without
        // touching the cash balance.
        Play.Do("click LowFundsCloseButton", "click PaymentCloseButton", "click PetrolPumpButton", "click FuelItButton", "click PayWalletButton");
        Assert.Equal(50f, Taxi.PetrolInTank);
        Assert.Equal(balance, Play.Balance);
    }

    [Fact]
    public void AutoRepairByCashCardAndInsurance()
    {
        // The insurance end date is three days ahead, in the yyyy-MM-dd form the server data uses,
        // so the insurance is valid.
        City(() => UserDetail("INSURANCE_DETAILS", "END_DATE", DateTime.Now.AddDays(3).ToString("yyyy-MM-dd")));
        GoToRepairShop();
        Taxi.carHealth = 80f;
        int balance = Play.Balance;
        Play.Do("click AutoRepairButton", "click RepairItButton", "click PayCashButton");
        // 2 a health point
        Assert.Equal(85f, Taxi.carHealth);
        Assert.Equal(balance - 10, Play.Balance);
        // The card pays for the next 5 points and is left with 990, starting from the 1000 in the
        // example data.
        Play.Do("click PayCardButton");
        Assert.Equal(90f, Taxi.carHealth);
        Assert.Equal(990, UserDetails.instance.CardDetails.Card_available_balance);
        // Insurance repairs the last 10 points at once at no cost.
        Play.Do("click PayInsuranceButton");
        Assert.Equal(100f, Taxi.carHealth);
        Play.Do("click PayCashButton");
        Assert.Equal("Car  is  fully  repaired", Play.Text("PaymentMessageText"));
        Assert.Equal(balance - 10, Play.Balance);
    }

    [Fact]
    public void Repair_ExpiredInsuranceAndShortLastShot()
    {
        // The insurance ran out yesterday, so its payment button is disabled.
        City(() => UserDetail("INSURANCE_DETAILS", "END_DATE", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd")));
        GoToRepairShop();
        Taxi.carHealth = 97f;
        UserDetails.instance.Balance = 5;
        Play.Do("click AutoRepairButton", "click RepairItButton");
        Assert.False(Play.Get<Button>("PayInsuranceButton").interactable);
        Play.Do("click PayCashButton");
        // The last 3 points cost 6: the not-enough-money panel replaces the payment popup.
        Assert.True(Play.Shows("NotEnoughMoneyPanel"));
        Assert.False(Play.Shows("ModeOfPaymentPopup"));
        Assert.Equal(97f, Taxi.carHealth);
        Assert.Equal(5, Play.Balance);
        Play.Do("click NotEnoughMoneyCloseButton");
        Assert.True(Play.Shows("ModeOfPaymentPopup"));
    }

    [Fact]
    public void PauseSettingsCameraLoggerAndHome()
    {
        City();
        float z = Z;
        // The pause stops the taxi: Z holds for a second even with the pedal pressed.
        Play.Do("click PauseButton", "press AcceleratePedal", "wait 1");
        Assert.True(Play.Shows("PausePopup"));
        Assert.Equal(z, Z);
        Play.Do("click SettingsButton", "click AccelerometerToggle");
        Assert.False(Play.Shows("PausePopup"));
        Assert.False(Play.Shows("SteeringWheel"));
        Assert.Equal((int)ControlType.Accelerometer, PlayerPrefs.GetInt("currentControlType"));
        // With the pedal still held, a tilt of −0.5 drives the taxi forward and turns it left, to
        // a heading between 270° and 359°.
        Play.Do("click SettingCloseButton", "tilt -0.5", "wait 1");
        Assert.True(Z > z);
        Assert.InRange(Taxi.transform.eulerAngles.y, 270f, 359f);
        Play.Do("click PauseButton", "click ResumeButton", "wait 0.5");
        Assert.False(Play.Shows("PausePopup"));
        Assert.True(Taxi.speed > 0f);
        Play.Do("click CameraSwitchButton");
        Assert.False(Play.Shows("MainCamera"));
        Assert.True(Play.Shows("TopCamera"));
        // Two more switches bring back the main camera, so the views cycle through three.
        Play.Do("click CameraSwitchButton", "click CameraSwitchButton");
        Assert.True(Play.Shows("MainCamera"));
        Play.Do("click LoggerButton");
        Assert.False(Play.Shows("ScreenLogger"));
        // Going home sends DELETE_PLAYER_SCRIPTDATA, logs out of Facebook and returns to scene 0.
        Play.Do("click PauseButton", "click HomeButton");
        Assert.Contains("DELETE_PLAYER_SCRIPTDATA", Play.Events());
        Assert.False(FB.IsLoggedIn);
        Assert.Equal(0, Host.CurrentScene);
    }

    [Fact]
    public void GaragePaymentOptionByBalanceAndStore()
    {
        City();
        GoToRepairShop();
        Play.Do("click AutoRepairButton", "click UpgradeButton", "click GaragePayButton");
        Assert.False(Play.Shows("GaragePanelPopup"));
        Assert.True(Play.Shows("GaragePayOption"));
        Assert.False(Play.Shows("GarageLowBalanceOption"));
        // A balance of 9 gets the low-balance option and 10 gets the pay option, so the garage
        // payment needs at least 10.
        UserDetails.instance.Balance = 9;
        Play.Do("click GaragePaymentCloseButton", "click GaragePayButton");
        Assert.True(Play.Shows("GarageLowBalanceOption"));
        Assert.False(Play.Shows("GaragePayOption"));
        UserDetails.instance.Balance = 10;
        Play.Do("click GaragePaymentCloseButton", "click GaragePayButton");
        Assert.True(Play.Shows("GaragePayOption"));
        Play.Do("click GarageStoreButton");
        Assert.True(Play.Shows("StorePanelPopup"));
        Assert.False(Play.Shows("GaragePaymentPanel"));
    }

    [Fact]
    public void AchievementBonusCollected()
    {
        City();
        // The bonus is set directly. Collecting it adds it to the balance, sends the new balance
        // and sets the bonus back to 0.
        GameServiceManager.instance.AchivementBonus = 250;
        int balance = Play.Balance;
        Play.Do("click GameUIController ShowAchievmentPopUp", "click CollectBonusButton");
        Assert.False(Play.Shows("AchievementBonusPopup"));
        Assert.Equal(balance + 250, Play.Balance);
        Assert.Equal((long)(balance + 250), Play.Sent("USER_BALANCE_SET")["BALANCE"]);
        Assert.Equal(0, GameServiceManager.instance.AchivementBonus);
    }
}
