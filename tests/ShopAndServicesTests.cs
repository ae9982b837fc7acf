/*
 * Drives the game end to end through Play: each test starts a fresh run, feeds it the click and
 * wait commands a player would give, then checks the screen, the balance, the prefs and the
 * requests the server got. The tests cover the showroom, the stat, wheel, colour and decal
 * upgrades, store purchases through billing, the credit card and insurance, settings, Google Play,
 * ads and Facebook sharing and invites. Helpers at the end build a sign-in from edited server
 * data, open store items, format dates the way the store shows them, and step frames while
 * downloads run. The tests share static game state, so they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Facebook.MiniJSON;
using Facebook.Unity;
using GameSparks.Core;
using SA.Android.App;
using SA.Android.GMS.Auth;
using SA.Android.GMS.Games;
using SA.Android.Vending.BillingClient;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test begins with Play.Start, Play.SignedIn or the local SignedIn, so prefs, server data and
/// Game statics are reset. PictureRequests and the notification list are not reset by Start, and
/// the tests that use them allow for that.
/// </summary>
public class ShopAndServicesTests
{
    [Fact]
    public void ShowroomBuyCarTakesThePriceAndRaisesIt()
    {
        Play.SignedIn();
        // Both counts are taken after sign-in, so the asserts measure only the purchase.
        int before = Play.Balance;
        int cars = MyGarageManager.instance.CarsInGarage.Count;
        Play.Do("click ShowroomButton");
        // The showroom opens on the first model: price 1000, acceleration meter at 20, and a
        // maximum text of 50.
        Assert.Equal("Price: 1000", Play.Text("ShowroomPriceText"));
        Assert.Equal(20f, Play.Get<Slider>("ShowroomAccelerationMeter").value);
        Assert.Equal("50", Play.Text("ShowroomMaxAccelerationText"));
        Play.Do("click BuyCarButton");
        Assert.Equal(before - 1000, Play.Balance);
        Assert.True(Play.Shows("BuyConfirmationPanel"));
        Assert.Equal(cars + 1, MyGarageManager.instance.CarsInGarage.Count);
        // After the buy, the shown price moves to 2500, the same price the next test reaches by
        // browsing to the second model.
        Assert.Equal("Price: 2500", Play.Text("ShowroomPriceText"));
        // Sent returns boxed values, and Assert.Equal on object matches only the same type. So the
        // price and car id are compared as strings, while the balance is cast to long.
        Assert.Equal("2500", Play.Sent("STORE_SET")["NEW_SHOWROOM_PRICE"]);
        Assert.Equal("10013", Play.Sent("MY_GARAGE")["CAR_ID"]);
        Assert.Equal((long)Play.Balance, Play.Sent("USER_BALANCE_SET")["BALANCE"]);
    }

    [Fact]
    public void ShowroomBrowsesModelsAndRefusesAPriceAboveTheBalance()
    {
        Play.SignedIn();
        // Two Next clicks reach the last model at 4000. There Next turns off and Previous stays
        // on.
        Play.Do("click ShowroomButton", "click ShowroomNextButton", "click ShowroomNextButton");
        Assert.Equal("Price: 4000", Play.Text("ShowroomPriceText"));
        Assert.True(Play.Shows("CarImage2"));
        Assert.False(Play.Get<Button>("ShowroomNextButton").interactable);
        Assert.True(Play.Get<Button>("ShowroomPreviousButton").interactable);
        // A balance of 3999 is one below the 4000 price, so the refusal is tested at its edge.
        UserDetails.instance.Balance = 3999;
        Play.Do("click BuyCarButton");
        Assert.Equal(3999, Play.Balance);
        Assert.True(Play.Shows("NotEnoughMoneyPanel"));
        // A refused buy leaves the balance as it was and sends no STORE_SET event.
        Assert.DoesNotContain("STORE_SET", Play.Events());
        // Closing the panel and going back one model restores the 2500 price and the second car
        // image.
        Play.Do("click NotEnoughMoneyCloseButton", "click ShowroomPreviousButton");
        Assert.Equal("Price: 2500", Play.Text("ShowroomPriceText"));
        Assert.True(Play.Shows("CarImage1"));
    }

    [Fact]
    public void StatUpgradeTakesThePriceAndMovesTheLimits()
    {
        Play.SignedIn();
        int before = Play.Balance;
        // The first strength upgrade costs 250.
        Play.Do("click UpgradeButton", "click BuyStrengthButton");
        Assert.Equal(before - 250, Play.Balance);
        Assert.Equal("120", Play.Text("UpgradeStrengthCurrent"));
        Assert.Equal("375", Play.Text("UpgradeStrengthCost"));
        Assert.Equal(120f, Play.Get<Slider>("UpgradeShowcaseStrengthMeter").value);
        // MY_GARAGE carries the strength figures nested under STRENGTHS. Part unwraps them, and
        // the numbers inside are longs.
        Dictionary<string, object> sent = Part(Play.Sent("MY_GARAGE"), "STRENGTHS");
        Assert.Equal(120L, sent["STRENGTHS_LIMIT"]);
        // One buy moves the limit to 120 and the next limit to 140, and sets the counter to 1.
        Assert.Equal(140L, sent["STRENGTHS_NEXT_LIMIT"]);
        Assert.Equal(1L, sent["STRENGTHS_UPGRADE_COUNTER"]);
    }

    [Fact]
    public void StatUpgradePriceGrowsToTheCapAndShortMoneyOpensThePanel()
    {
        Play.SignedIn();
        int before = Play.Balance;
        // Each asserted cost is half again the one before, with the fraction dropped: 250, 375,
        // then 375 × 1.5 = 562.5, shown as 562.
        Play.Do("click UpgradeButton", "click BuyStrengthButton", "click BuyStrengthButton");
        Assert.Equal("562", Play.Text("UpgradeStrengthCost"));
        Assert.Equal("   +210", Play.Text("UpgradeStrengthNext"));
        Play.Do("click BuyStrengthButton");
        // Three buys take 250 + 375 + 562 = 1187 and reach 160. At 160 the next text reads Fully
        // Upgraded.
        Assert.Equal(before - 250 - 375 - 562, Play.Balance);
        Assert.Equal("Fully Upgraded", Play.Text("UpgradeStrengthNext"));
        Assert.Equal(160f, Play.Get<Slider>("UpgradeStrengthMeter").value);
        // MY_GARAGE sends are counted before the extra click, so an equal count afterwards shows
        // that a click at the cap sends nothing.
        int sends = Play.Events().Count(e => e == "MY_GARAGE");
        Play.Do("click BuyStrengthButton");
        Assert.Equal(before - 250 - 375 - 562, Play.Balance);
        Assert.Equal("160", Play.Text("UpgradeStrengthCurrent"));
        // At the cap the click takes no money and turns the next text red.
        Assert.Equal(Color.red, Play.Get<Text>("UpgradeStrengthNext").color);
        Assert.Equal(sends, Play.Events().Count(e => e == "MY_GARAGE"));

        // With 100 in hand, the fuel tank buy leaves exactly 0, so that upgrade costs 100 here.
        UserDetails.instance.Balance = 100;
        Play.Do("click BuyFuelTankButton");
        Assert.Equal(0, Play.Balance);
        Assert.Equal("60", Play.Text("UpgradeFuelTankCurrent"));
        // With 0 left, the handling buy opens the panel and handling stays at 20.
        Play.Do("click BuyHandlingButton");
        Assert.True(Play.Shows("NotEnoughMoneyPanel"));
        Assert.Equal("20", Play.Text("UpgradeHandlingCurrent"));
        Assert.Equal(0, Play.Balance);
    }

    [Fact]
    public void WheelsPricedPerModelBoughtAndPreviewed()
    {
        Play.SignedIn();
        int before = Play.Balance;
        Play.Do("click UpgradeButton", "click WheelTabButton");
        // On the first car, wheel 3 costs 150 and wheel 1 cannot be bought.
        Assert.Equal("150", Play.Text("WheelCost3"));
        Assert.False(Play.Get<Button>("BuyWheel1Button").interactable);
        // Toggling wheel 4 only previews it. The later balance of before minus 150 shows the
        // preview charged nothing.
        Play.Do("click WheelToggle4");
        Assert.True(Play.Shows("CarImage0TyreFrontLeft4"));
        Assert.False(Play.Shows("CarImage0TyreFrontLeft1"));
        Play.Do("click BuyWheel3Button");
        Assert.Equal(before - 150, Play.Balance);
        // WHEEL_ID is one below the button number: Buy wheel 3 sends 2.
        Assert.Equal(2L, Play.Sent("MY_GARAGE")["WHEEL_ID"]);
        Assert.False(Play.Get<Button>("BuyWheel3Button").interactable);
        // After the buy, wheel 3's button turns off, wheel 1's turns on, and the back right tyre
        // shows wheel 3.
        Assert.True(Play.Get<Button>("BuyWheel1Button").interactable);
        Assert.True(Play.Shows("CarImage0TyreBackRight3"));
    }

    [Fact]
    public void ColoursBoughtAndPreviewed()
    {
        Play.SignedIn();
        int before = Play.Balance;
        Play.Do("click UpgradeButton", "click ColorTabButton");
        Assert.Equal("120", Play.Text("ColorCost3"));
        // Colour 1 is selected at start, and colour 3 costs 120.
        Assert.True(Play.Get<Toggle>("ColorToggle1").isOn);
        // Toggling colour 3 previews carTextures[2] on the car material.
        Play.Do("click ColorToggle3");
        CarImageScript car = Play.Get<CarImageScript>("CarImage0");
        Assert.Same(car.carTextures[2], car.carMaterial.material.mainTexture);
        // Buying colour 2 costs 80, sends COLOR_ID 1 and replaces the preview with carTextures[1],
        // so a purchase overrides an earlier preview.
        Play.Do("click BuyColor2Button");
        Assert.Equal(before - 80, Play.Balance);
        Assert.Equal(1L, Play.Sent("MY_GARAGE")["COLOR_ID"]);
        Assert.False(Play.Get<Button>("BuyColor2Button").interactable);
        Assert.Same(car.carTextures[1], car.carMaterial.material.mainTexture);
    }

    [Fact]
    public void DecalsBoughtAndPreviewed()
    {
        Play.SignedIn();
        int before = Play.Balance;
        Play.Do("click UpgradeButton", "click DecalTabButton");
        Assert.Equal("90", Play.Text("DecalCost3"));
        // Every decal pay button is active at start.
        Assert.All(Play.Get<UpgradeDecalPanelScript>("UpgradeDecalPanel").payButtons, b => Assert.True(b.interactable));
        // Toggling decal 2 shows the decal object with decalTextures[1] on the first decal
        // material.
        Play.Do("click DecalToggle2");
        CarImageScript car = Play.Get<CarImageScript>("CarImage0");
        Assert.True(Play.Shows("CarImage0Decals"));
        Assert.Same(car.decalTextures[1], car.decalsMaterial[0].material.mainTexture);
        Play.Do("click BuyDecal3Button");
        Assert.Equal(before - 90, Play.Balance);
        // Unlike the wheel and colour ids, DECAL_ID equals the button number: Buy decal 3 sends 3,
        // and the second decal material shows decalTextures[2].
        Assert.Equal(3L, Play.Sent("MY_GARAGE")["DECAL_ID"]);
        Assert.False(Play.Get<Button>("BuyDecal3Button").interactable);
        Assert.Same(car.decalTextures[2], car.decalsMaterial[1].material.mainTexture);
    }

    [Fact]
    public void WheelColourAndDecalShortOfMoneyOpenThePanelAndChangeNothing()
    {
        Play.SignedIn();
        // Events are counted first, so any event a failed buy sent would raise the total.
        int events = Play.Events().Count;
        // 20 is short of the second item in each kind, as the panel opening each time shows.
        UserDetails.instance.Balance = 20;
        Play.Do("click UpgradeButton");
        foreach (string kind in new[] { "Wheel", "Color", "Decal" })
        {
            Play.Do("click " + kind + "TabButton", "click Buy" + kind + "2Button");
            Assert.True(Play.Shows("NotEnoughMoneyPanel"));
            Play.Do("click NotEnoughMoneyCloseButton");
        }
        Assert.Equal(20, Play.Balance);
        Assert.Equal(events, Play.Events().Count);
        // The first car keeps Type1 tyres, yellow paint and decal 0.
        CarInfoScript car = MyGarageManager.instance.CarsInGarage[0];
        Assert.Equal(TyreID.Type1, car.Current_tyre_id);
        Assert.Equal(ColorID.Yellow, car.Current_color_id);
        Assert.Equal(0, (int)car.Current_decal_id);
    }

    [Fact]
    public void UpgradeShowcaseBrowsesCarsAndSwitchesTabs()
    {
        Play.SignedIn();
        Play.Do("click UpgradeButton");
        Assert.True(Play.Shows("UpgradeCarPanel"));
        // The upgrade screen opens on the car tab, and that tab's button is off while it is
        // selected.
        Assert.False(Play.Get<Button>("CarTabButton").interactable);
        Play.Do("click ColorTabButton");
        Assert.True(Play.Shows("UpgradeColorPanel"));
        Assert.False(Play.Shows("UpgradeCarPanel"));
        Assert.False(Play.Get<Button>("ColorTabButton").interactable);
        Assert.True(Play.Get<Button>("CarTabButton").interactable);
        Assert.Equal("80", Play.Text("ColorCost2"));
        // The next car prices colour 2 at 180 and cannot buy it.
        Play.Do("click UpgradeShowcaseNextButton");
        Assert.Equal("180", Play.Text("ColorCost2"));
        Assert.False(Play.Get<Button>("BuyColor2Button").interactable);
        Assert.True(Play.Shows("CarImage1"));
        // Back on the car tab, Previous returns to car 0. The strength cost is 250 again, and
        // Previous turns off at the first car.
        Play.Do("click CarTabButton", "click UpgradeShowcasePreviousButton");
        Assert.Equal("250", Play.Text("UpgradeStrengthCost"));
        Assert.True(Play.Shows("CarImage0"));
        Assert.False(Play.Get<Button>("UpgradeShowcasePreviousButton").interactable);
        // Closing and reopening the screen returns to the car tab, even when the colour tab was
        // last open.
        Play.Do("click ColorTabButton", "click UpgradeCloseButton", "click UpgradeButton");
        Assert.True(Play.Shows("UpgradeCarPanel"));
        Assert.False(Play.Shows("UpgradeColorPanel"));
        Assert.True(Play.Get<Button>("ColorTabButton").interactable);
        // Keys taken for one car, then another: only the last is the one to drive.
        Play.Do("click UpgradeShowcaseNextButton", "click UpgradeShowcaseTakeKeysButton", "click UpgradeShowcasePreviousButton");
        // The first car's take-keys button is on again after the keys went to the second car.
        Assert.True(Play.Get<Button>("UpgradeShowcaseTakeKeysButton").interactable);
        Play.Do("click UpgradeShowcaseTakeKeysButton", "click UpgradeShowcaseNextButton");
        Assert.True(Play.Get<Button>("UpgradeShowcaseTakeKeysButton").interactable);
        // Only one car in the garage is marked to drive.
        Assert.Single(MyGarageManager.instance.CarsInGarage, c => c.SelectedToDrive);
    }

    [Fact]
    public void StoreBuysThroughBillingAndGrantsTheGoods()
    {
        Play.SignedIn();
        int before = Play.Balance;
        Play.Do("click StoreButton", "click CashTruck");
        Assert.Equal("Cash Truck", Play.Text("StoreHeadingText"));
        // Buy only starts a billing flow for the SKU. The balance does not change until the
        // purchase completes.
        Play.Do("click StoreBuyButton");
        Assert.Equal(new[] { "com_taxitaxi_cashtruck" }, AN_BillingClient.StandInFlows);
        Assert.Equal(before, Play.Balance);
        // StandInCompletePurchase delivers the purchase result. The grant then adds 50000, sends
        // the new balance and shows the message.
        AN_BillingClient.StandInCompletePurchase("com_taxitaxi_cashtruck");
        Assert.Equal(before + 50000, Play.Balance);
        Assert.Equal((long)Play.Balance, Play.Sent("USER_BALANCE_SET")["BALANCE"]);
        Assert.Equal("\n Successfully Purchased", Play.Text("StoreMessageText"));
        // After the grant, nothing stays in the owned list.
        Assert.Empty(AN_BillingClient.StandInOwned);
    }

    [Fact]
    public void StoreTextsFollowTheStateThatPurchasesChange()
    {
        // The card and insurance are marked unavailable in the server data before sign-in, so the
        // store starts with neither bought.
        SignedIn(d =>
        {
            Part(d, "CCARD_DETAILS")["AVAILABLE"] = 0L;
            Part(d, "INSURANCE_DETAILS")["AVAILABLE"] = 0L;
        });
        Play.Do("click StoreButton");
        Assert.StartsWith("It give  30000", Store("CreditCard", true));
        // The limit upgrade is closed to a player with no card.
        Assert.StartsWith("Please Buy credit card", Store("UpgradeLimit", false));
        Assert.StartsWith("It  will cover", Store("Insurance", true));
        Assert.StartsWith("It give  unlimited", Store("OneDayWallet", true));

        // Purchases are completed directly, without clicking Buy, and each grants its goods.
        foreach (string sku in new[] { "creditcard", "insurance", "onedayunlimitedwallet" })
        {
            AN_BillingClient.StandInCompletePurchase("com_taxitaxi_" + sku);
        }
        Assert.Equal(1L, Play.Sent("USER_CCARD_DETAILS_SET")["AVAILABLE"]);
        // The one-day wallet stores the day of the month of its purchase in prefs.
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("UnlimitedWalletPurchaseDay"));
        Assert.StartsWith("You   already", Store("CreditCard", false));
        Assert.StartsWith("It  will increase", Store("UpgradeLimit", true));
        // The renew date is 7 days from today, written as dd/MM/yyyy.
        Assert.Equal("Your Insurance is active.!!!\n Renew  Date: " + Day(7), Store("Insurance", false));
        Assert.StartsWith("You   already", Store("OneDayWallet", false));
    }

    [Fact]
    public void InsuranceExpiresAfterItsEndDayAndRenewsFromTodayOrFromTheEndDay()
    {
        // An end date of today does not count as expired; an end date of yesterday does.
        Assert.False(new InsuranceDetails(7, DateTime.Today.AddDays(-7), DateTime.Today, true).IsExpired);
        Assert.True(new InsuranceDetails(7, DateTime.Today.AddDays(-8), DateTime.Today.AddDays(-1), true).IsExpired);
        // Insurance that ended yesterday makes the store offer a renewal.
        SignedIn(d => Part(d, "INSURANCE_DETAILS")["END_DATE"] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        Play.Do("click StoreButton");
        Assert.StartsWith("Renew Your Insurace", Store("Insurance", true));
        AN_BillingClient.StandInCompletePurchase("com_taxitaxi_insurance");
        // Renewing expired insurance counts 7 days from today. Renewing again while it is active
        // adds 7 to the end day, giving 14.
        Assert.EndsWith(Day(7), Store("Insurance", false));
        AN_BillingClient.StandInCompletePurchase("com_taxitaxi_insurance");
        Assert.EndsWith(Day(14), Store("Insurance", false));
        Assert.Equal(1L, Play.Sent("USER_INSURANCE_DETAILS_SET")["AVAILABLE"]);
    }

    [Fact]
    public void CardSwipesWithinItsValueAndBillsWithinTheLimitTheStoreRaises()
    {
        Play.SignedIn();
        CardDetails card = UserDetails.instance.CardDetails;
        // Swiping 600 leaves 400, so the card's value is 1000. Both 1001 and a negative amount are
        // refused.
        Assert.False(card.SwipeCard(1001));
        Assert.False(card.SwipeCard(-1));
        Assert.True(card.SwipeCard(600));
        Assert.Equal(400, card.Card_available_balance);
        Assert.Equal(400L, Play.Sent("USER_CCARD_DETAILS_SET")["VALUE"]);
        // A bill of 601 is refused before the limit is raised.
        Assert.False(card.PayCarBill(601));
        Assert.True(card.SwipeCard(400));
        Play.Do("click StoreButton", "click UpgradeLimit", "click StoreBuyButton");
        AN_BillingClient.StandInCompletePurchase("com_taxitaxi_upgradelimit");
        // The limit purchase sets the limit to 1500 and sends REQUEST_ID 0.
        Assert.Equal(1500, card.Limit);
        Assert.Equal(0L, Play.Sent("USER_CCARD_DETAILS_SET")["REQUEST_ID"]);
        // A bill of 1500 passes and a further 1 fails, so bills may reach the limit exactly.
        Assert.True(card.PayCarBill(1500));
        Assert.False(card.PayCarBill(1));
        card.CancelCreditCard();
        Assert.False(card.IsAvailable);
        Assert.Equal(0L, Play.Sent("USER_CCARD_DETAILS_SET")["AVAILABLE"]);
    }

    [Fact]
    public void SettingsSaveSoundMusicAndControl()
    {
        Play.Start();
        // Each wait command steps the game that many seconds before the next click.
        Play.Do("click SettingsButton", "wait 0.3", "click SoundOnOffButton", "click MusicOnOffButton", "click AccelerometerToggle");
        Assert.Equal("OFF", Play.Text("SoundText"));
        Assert.Equal("OFF", Play.Text("MusicText"));
        Assert.Equal(0f, Play.Get<AudioSource>("Music").volume);
        // The default of 1 means a key that was never written would fail these checks.
        Assert.Equal(0, PlayerPrefs.GetInt("isSoundOn", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("isMusicOn", 1));
        Assert.Equal((int)ControlType.Accelerometer, PlayerPrefs.GetInt("currentControlType"));
        // Music toggled off then on brings the volume back to 1. The sound toggle then also sets
        // the music volume to 0.
        Play.Do("click MusicToggle");
        Assert.False(Play.Get<Toggle>("MusicToggle").isOn);
        Play.Do("click MusicToggle");
        Assert.Equal(1f, Play.Get<AudioSource>("Music").volume);
        Play.Do("click SoundToggle");
        Assert.Equal(0f, Play.Get<AudioSource>("Music").volume);
    }

    [Fact]
    public void SettingsSurviveARestartAndTheControlSetsTheWheel()
    {
        Play.Start();
        Play.Do("click SettingsButton", "wait 0.3", "click SoundOnOffButton", "click MusicOnOffButton", "click AccelerometerToggle");
        // Restart keeps the prefs file, so after the four-second startup the settings read back as
        // saved.
        Play.Restart();
        Play.Do("wait 4", "click SettingsButton", "wait 0.3");
        Assert.Equal("OFF", Play.Text("SoundText"));
        Assert.False(Play.Get<Toggle>("SoundToggle").isOn);
        Assert.Equal("OFF", Play.Text("MusicText"));
        Assert.Equal(0f, Play.Get<AudioSource>("Music").volume);
        Assert.True(Play.Get<Toggle>("AccelerometerToggle").isOn);
        // Play loads scene 1, where accelerometer control hides the steering wheel.
        Play.Do("click PlayButton", "wait 1");
        Assert.Equal(1, Host.CurrentScene);
        Assert.False(Play.Shows("SteeringWheel"));
        // A control picked while paused holds once play goes on.
        Play.Do("click PauseButton", "click SettingsButton", "click TouchControlToggle", "click SettingCloseButton", "wait 0.5");
        Assert.True(Play.Shows("SteeringWheel"));
        // A touch control picked while paused is also saved to prefs.
        Assert.Equal((int)ControlType.TouchBase, PlayerPrefs.GetInt("currentControlType"));
    }

    [Fact]
    public void GooglePlaySignsInThenOpensScreensAndTakesScores()
    {
        Play.Start();
        // During the startup wait the game signs in to Google Play as player, before the two
        // buttons open their screens.
        Play.Do("wait 4", "click AchievementsButton", "click LeaderboardButton");
        Assert.Equal("player", AN_GoogleSignIn.StandInAccount);
        Assert.Equal(new[] { "achievements", "leaderboards" }, AN_ProxyActivity.StandInOpened);
        Play.Do("click ShowroomButton", "click BuyCarButton");
        // Buying a car submits the new balance as the score.
        Assert.Contains(("LEADERBOARD_ID", (long)Play.Balance, string.Empty), AN_Games.StandInScores);
    }

    [Fact]
    public void AchievementTiersUnlockEachOncePerInstall()
    {
        Play.Start();
        // The counters are set directly, and one second of frames lets the game check the tiers.
        Game.TotalDistanceTravel = 150;
        Game.PickAndDrops = 1000;
        Game.OnTimeDrop = 9;
        Host.Wait(1);
        // 150 passes the 10KM and 100KM tiers, 1000 reaches all five pickup tiers, and 9 on-time
        // drops reach none.
        Assert.Equal(new[] { "10KM", "100KM" }, Unlocked("TRAVEL_DISTANCE_"));
        Assert.Equal(new[] { "10", "50", "100", "500", "1000" }, Unlocked("PICKUP_AND_DROP_"));
        Assert.Empty(Unlocked("ONTIME_DROP_"));
        // Restart does not clear the unlocked list. So 600 adds only 500KM, and the five pickup
        // tiers are not unlocked a second time.
        Play.Restart();
        Game.TotalDistanceTravel = 600;
        Game.PickAndDrops = 1000;
        Host.Wait(1);
        Assert.Equal(new[] { "10KM", "100KM", "500KM" }, Unlocked("TRAVEL_DISTANCE_"));
        Assert.Equal(5, Unlocked("PICKUP_AND_DROP_").Count);
    }

    [Fact]
    public void FetchingMyNameSchedulesTheDailyReminder()
    {
        Play.Start();
        // Start does not clear this list, so it is emptied here to count only this run's reminder.
        AN_NotificationManager.StandInScheduled.Clear();
        Host.Wait(4);
        // The single reminder uses the first name Ann set in Play.Start and fires one day later.
        AN_NotificationRequest reminder = Assert.Single(AN_NotificationManager.StandInScheduled);
        Assert.Equal("Taxi!!! Taxi!!!", reminder.Content.ContentTitle);
        Assert.StartsWith("Ann ", reminder.Content.ContentText);
        Assert.Equal(TimeSpan.FromDays(1), reminder.Trigger.Delay);
    }

    [Fact]
    public void FriendsPhotosDownloadFromTheirPictureAndAreKept()
    {
        // PictureRequests grows across all tests in the process, so the check is that the count
        // rose, not its value.
        int before = Pictures("2002");
        Play.SignedIn();
        // Frames are stepped until friend 2002's photo is cached.
        WaitUntil(() => FBData.instance.IsPhotoExist("2002"));
        Assert.True(Pictures("2002") > before);
        // The second car in the garage is 10012.
        Play.Do("click MyGarageButton", "click MyGarageNextButton");
        Assert.Equal("Car ID: 10012", Play.Text("MyGarageCarIdText"));
        // GetPhoto answers from the cache; an uncached photo would be null until downloaded.
        Assert.Equal(64, Play.Get<Image>("MyGarageDriverPhoto").sprite.texture.width);
    }

    [Fact]
    public void AdShownAtStartAndAFinishedAdClosesThePanel()
    {
        Play.SignedIn();
        // Signing in shows one ad in defaultZone.
        Assert.Equal(new[] { "defaultZone" }, Advertisement.StandInShown);
        UserDetails.instance.Balance = 10;
        Play.Do("click UpgradeButton", "click BuyStrengthButton");
        Assert.True(Play.Shows("NotEnoughMoneyPanel"));
        // Watch Ad shows an ad with a null zone. Once it finishes, the panel closes.
        Play.Do("click WatchAdButton");
        Assert.Equal(new[] { "defaultZone", null }, Advertisement.StandInShown);
        Assert.False(Play.Shows("NotEnoughMoneyPanel"));
    }

    [Fact]
    public void NotEnoughMoneyPanelOpensOverTheShowroomAndCloses()
    {
        Play.SignedIn();
        // 999 is one below the 1000 price of the first showroom model.
        UserDetails.instance.Balance = 999;
        Play.Do("click ShowroomButton", "click BuyCarButton");
        Assert.True(Play.Shows("NotEnoughMoneyPanel"));
        Assert.True(Play.Shows("ShowroomPanel"));
        // The confirmation panel stays hidden and the showroom stays open under the panel.
        Assert.False(Play.Shows("BuyConfirmationPanel"));
        Play.Do("click NotEnoughMoneyCloseButton");
        Assert.False(Play.Shows("NotEnoughMoneyPanel"));
        Assert.True(Play.Shows("ShowroomPanel"));
        Assert.Equal(999, Play.Balance);
    }

    [Fact]
    public void PostMyEarningsToFacebook()
    {
        Play.SignedIn();
        // The player buys a car, starts a run, pauses and shares.
        Play.Do("click ShowroomButton", "click BuyCarButton", "click PlayButton", "wait 0.1", "click PauseButton", "click ShareEarningsButton");
        // Sharing asks for publish_actions, and the one post ends with the current balance.
        Assert.Contains("publish_actions", AccessToken.CurrentAccessToken.Permissions);
        string post = Assert.Single(FB.StandInPosts);
        Assert.EndsWith("| I earned $" + Play.Balance, post);
    }

    [Fact]
    public void NoPostWithoutAFacebookUser()
    {
        // With no Facebook user, logging in with publish permissions posts nothing.
        Play.Start(null);
        Play.Do("wait 4", "click LoginManager CallLogInWithPublishPermissions");
        Assert.Empty(FB.StandInPosts);
    }

    [Fact]
    public void InviteQuotaCountsUntilFullAndGrowsWhenBought()
    {
        Play.SignedIn();
        // Limit 2, used 1. One use makes 2/2 and sends it; the next use is refused and sends
        // nothing; buying 3 sends 5/2; one more use sends 5/3.
        FBFriendInviteLimit quota = new FBFriendInviteLimit(2, 1);
        Assert.True(quota.UsedOneInvite());
        Assert.False(quota.UsedOneInvite());
        Assert.True(quota.BuyiedMoreLimit(3));
        Assert.True(quota.UsedOneInvite());
        // Each invite limit request is formatted as LIMIT/USED, in the order the server got them.
        List<string> sent = GSServer.Requests.Where(r => r.EventKey == "USER_FB_INVITE_LIMIT_SET")
            .Select(r => r.Attributes["LIMIT"] + "/" + r.Attributes["USED"]).ToList();
        Assert.Equal(new[] { "2/2", "5/2", "5/3" }, sent);
    }

    // Sign-in with the example's data, the player's details changed first.
    static void SignedIn(Action<Dictionary<string, object>> change)
    {
        Play.Start();
        // This reads the same server.json that Play.Start set. MiniJSON returns nested
        // dictionaries with whole numbers as long, which is why callers write 0L.
        Dictionary<string, object> all = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(GSServer.DataFile));
        Dictionary<string, object> answer = Part(all, "USER_DETAILS_GET");
        // change edits the USER_DETAILS dictionary in place, so the edit is part of the answer
        // stored next.
        change(Part(answer, "USER_DETAILS"));
        // The data is set before Host.Wait. Sign-in happens during that wait, so setting it later
        // would leave the game with the unedited details.
        GSServer.SetData("USER_DETAILS_GET", answer);
        Host.Wait(4);
    }

    static Dictionary<string, object> Part(Dictionary<string, object> data, string key)
    {
        // A missing key or a value that is not an object throws, which fails the test.
        return (Dictionary<string, object>)data[key];
    }

    // Opens a store item; returns its message, checking whether it offers Buy or only Close.
    static string Store(string item, bool buyable)
    {
        // Clicking the item opens its description. The two asserts require exactly one of Buy and
        // Close to be showing.
        Play.Do("click " + item);
        Assert.Equal(buyable, Play.Shows("StoreBuyButton"));
        Assert.Equal(!buyable, Play.Shows("StoreDescriptionCloseButton"));
        return Play.Text("StoreMessageText");
    }

    static string Day(int days)
    {
        // Uses the same dd/MM/yyyy form as the store's renew date, with the invariant culture so
        // the test machine's locale cannot change it.
        return DateTime.Today.AddDays(days).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    static List<string> Unlocked(string kind)
    {
        // Keeps the achievements whose name contains kind and returns the text after it: an id
        // ending in TRAVEL_DISTANCE_10KM gives 10KM. Order follows the unlocks.
        return AN_Games.StandInUnlocked.Where(a => a.Contains(kind)).Select(a => a.Substring(a.IndexOf(kind) + kind.Length)).ToList();
    }

    // The picture downloads of that Facebook user that reached the proxy (4 px wide pictures).
    static int Pictures(string fbId)
    {
        // The proxy task adds to this list on another thread, so it is read under the same lock.
        lock (Play.PictureRequests)
        {
            // The slash after the id keeps 2002 from also matching 20020.
            return Play.PictureRequests.Count(r => r.StartsWith("http://graph.facebook.com/" + fbId + "/picture?"));
        }
    }

    // Steps frames while downloads run in the background.
    static void WaitUntil(Func<bool> done)
    {
        // Up to 500 rounds of a 10 ms sleep and one frame, about five seconds plus frame time.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Thread.Sleep(10);
            Host.Step();
        }
        // Asserts done once more, so a download that never finishes fails here rather than at a
        // later check.
        Assert.True(done());
    }
}

// Restart leaves Game's statics that start at their default value (the control type among them) as
// they were: put the startup control back for the tests that follow.
