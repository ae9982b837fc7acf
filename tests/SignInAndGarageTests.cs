/*
 * Drives the game's sign-in and garage flows through the Play helpers against a scripted GSServer,
 * then checks what the screens show and which requests and events reached the server. Each test
 * starts a session, usually with a Facebook id, and waits with Host.Wait so the loading calls can
 * finish. It then clicks and types by object name. The private helpers set the user-details reply,
 * open the email sign-in screen, and read back logged event keys or the attributes last sent for
 * one car. The assertions rely on the scripted server's data: garage cars 10011, 10012 and 20021,
 * with 20021 rented at 80 a day, and a balance of 5000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using GameSparks.Core;
using UnityEngine;
using Xunit;

public class SignInAndGarageTests
{
    /// <summary>
    /// Starts a session as Facebook user 1001 with the given friend ids, then waits 4 on the host
    /// so the loading requests that follow sign-in have run before any assertion reads garage or
    /// balance state.
    /// </summary>
    static void SignedIn(params string[] friends)
    {
        Play.Start("1001", friends);
        Host.Wait(4);
    }

    /// <summary>
    /// Replaces the USER_DETAILS_GET reply for user 1001 at a fuel cost of 2 per unit, appending
    /// the given JSON members. They must be complete key/value pairs with no leading comma:
    /// "BALANCE":179 yields {..."FUEL_COST_PER_UNIT":2,"BALANCE":179}. The tests call it between
    /// Play.Start and Host.Wait, so the reply is in place before loading runs.
    /// </summary>
    static void Details(string fields)
    {
        GSServer.SetData("USER_DETAILS_GET", "{\"USER_DETAILS\":{\"FB_USER_ID\":\"1001\",\"FUEL_COST_PER_UNIT\":2," + fields + "}}");
    }

    /// <summary>
    /// Signs in through Facebook first, then opens email sign-in from the LoginManager. With no
    /// saved email in prefs the screen stays up, which the assert confirms before a test types into
    /// it.
    /// </summary>
    static void OpenSignIn()
    {
        SignedIn();
        Play.Do("click LoginManager _GameSparksEmailLogin");
        Assert.True(Play.Shows("SignInScreen"));
    }

    /// <summary>
    /// Returns, in order, the event keys of LogEvent requests recorded after index request. Callers
    /// take GSServer.Requests.Count before an action so that earlier sign-in events are excluded.
    /// </summary>
    static List<string> EventsSince(int request)
    {
        return GSServer.Requests.Skip(request).Where(r => r.Kind == "LogEvent").Select(r => r.EventKey).ToList();
    }

    /// <summary>
    /// Picks the most recent request with this event key whose CAR_ID matches, so repeated updates
    /// to one car read as its final state. The event key is checked first, so requests without a
    /// CAR_ID attribute are never indexed. Last throws if nothing matches, which fails the test.
    /// </summary>
    static Dictionary<string, object> SentFor(string eventKey, string carId)
    {
        return GSServer.Requests.Last(r => r.EventKey == eventKey && (string)r.Attributes["CAR_ID"] == carId).Attributes;
    }

    [Fact]
    public void FacebookSignInLoadsTheReturningPlayer()
    {
        SignedIn();
        Assert.Contains(GSServer.Requests, r => r.Kind == "FacebookConnect");
        // Take(9) compares position by position, so an extra or reordered loading event anywhere
        // in the first nine fails the check.
        Assert.Equal(new[] { "USER_DETAILS_GET", "FB_FRIENDS_INVITE_GET", "C_CAR_EFFICIENCY_INFO_GET", "MY_GARAGE_GET",
            "CAR_RENT_AVAILABLITY", "C_WHEELS_GET", "C_DECALS_GET", "C_COLORS_GET", "STORE_GET" }, Play.Events().Take(9));
        Assert.Equal("1001", UserDetails.instance.User_id);
        // 10011 is the car the returning player drives. TakeKeys and ReturnARentedCar move the
        // selection away from it and back.
        Assert.Equal("10011", UserDetails.instance.Car_id_select_to_drive);
        Assert.Equal(new[] { "10011", "10012", "20021" }, MyGarageManager.instance.CarsInGarage.Select(c => c.Car_id));
        Assert.Equal(80, CarEfficiencyInfoManager.instance.GetCarEfficiencyInfo(ModelID.Model1).Fueltank_max_limit);
        Assert.NotNull(MyWheelUpgradePriceManager.instance.GetWheelPriceInfo(ModelID.Model2));
        Assert.False(Play.Shows("LoadingScreen"));
        Assert.False(Play.Shows("StoryLinePanel"));
    }

    [Fact]
    public void FacebookSignInSetsUpANewPlayerAndNothingLoadsWithoutAUser()
    {
        // User 3003 has no stored details, so sign-in sends USER_DETAILS with LOGIN_FIRST_TIME set
        // and skips USER_DETAILS_GET.
        Play.Start("3003");
        Host.Wait(4);
        Dictionary<string, object> sent = Play.Sent("USER_DETAILS");
        Assert.Equal("3003", sent["FB_USER_ID"]);
        Assert.Equal("true", sent["LOGIN_FIRST_TIME"]);
        Assert.DoesNotContain("USER_DETAILS_GET", Play.Events());

        // With a null id there is no Facebook user: no connect or event request goes out, and the
        // loading screen stays up.
        Play.Start(null);
        Host.Wait(4);
        Assert.DoesNotContain(GSServer.Requests, r => r.Kind == "FacebookConnect" || r.Kind == "LogEvent");
        Assert.True(Play.Shows("LoadingScreen"));
    }

    [Fact]
    public void EmailSignUp()
    {
        OpenSignIn();
        // Play.Do runs its steps in order, so the display name is typed before SignUpButton;
        // registration sends it as displayName, which is checked below.
        Play.Do("type EmailInput bob@example.com", "type PasswordInput pw", "type DisplayNameInput Bob", "click SignUpButton");
        Assert.True(Play.Shows("MessagePanel"));
        Assert.False(Play.Shows("SignInPanel"));
        Assert.StartsWith("Registered Successfully", Play.Text("MessagePanelText"));
        Assert.Equal("Bob", GSServer.Requests.Last(r => r.Kind == "Registration").Attributes["displayName"]);
    }

    [Fact]
    public void SignUpRefusesATakenNameAndAnEmptyDisplayName()
    {
        OpenSignIn();
        // The scripted server refuses this display name, and its error text TAKEN reaches the
        // message panel.
        Play.Do("type EmailInput ann@example.com", "type PasswordInput pw", "type DisplayNameInput Ann", "click SignUpButton");
        Assert.Equal("TAKEN", Play.Text("MessagePanelText"));
        // Typing with no text leaves the display name empty. That check happens before any
        // request, so the single Registration is the earlier refused attempt.
        Play.Do("click MessagePanelCloseButton", "type EmailInput cy@example.com", "type PasswordInput pw", "type DisplayNameInput",
            "click SignUpButton");
        Assert.Equal("Please Enter Display Name", Play.Text("SignInMessageText"));
        Assert.Single(GSServer.Requests, r => r.Kind == "Registration");
    }

    [Fact]
    public void EmailSignIn()
    {
        OpenSignIn();
        Play.Do("type EmailInput ann@example.com", "type PasswordInput secret", "click SignInButton");
        // A successful sign-in saves the email and password in PlayerPrefs under emailid and
        // password, which SavedSignIn reads back.
        Assert.Equal("ann@example.com", PlayerPrefs.GetString("emailid"));
        Assert.Equal("secret", PlayerPrefs.GetString("password"));
        Assert.False(Play.Shows("SignInScreen"));
        // The returning player's data came with the Facebook sign-in; it is not loaded twice.
        Assert.Equal(3, MyGarageManager.instance.CarsInGarage.Count);
        Assert.DoesNotContain("USER_DETAILS", Play.Events());
    }

    [Fact]
    public void EmailSignInOfANewAccountGetsTheFirstTimeSetup()
    {
        Play.Start(null);
        Host.Wait(4);
        Play.Do("click LoginManager _GameSparksEmailLogin");
        // Without Facebook, the email account supplies the user id, so the first-time USER_DETAILS
        // carries the email as FB_USER_ID.
        Play.Do("type EmailInput bob@example.com", "type PasswordInput pw", "type DisplayNameInput Bob", "click SignUpButton",
            "click MessagePanelCloseButton", "type EmailInput bob@example.com", "type PasswordInput pw", "click SignInButton");
        Assert.Equal("true", Play.Sent("USER_DETAILS")["LOGIN_FIRST_TIME"]);
        Assert.Equal("bob@example.com", Play.Sent("USER_DETAILS")["FB_USER_ID"]);
        Assert.False(Play.Shows("SignInScreen"));
    }

    [Fact]
    public void SignInRefusesAWrongPassword()
    {
        OpenSignIn();
        Play.Do("type EmailInput ann@example.com", "type PasswordInput wrong", "click SignInButton");
        Assert.Equal("UNRECOGNISED", Play.Text("MessagePanelText"));
        Assert.False(Play.Shows("SignInPanel"));
        // A refused sign-in saves nothing; PlayerPrefs.GetString returns an empty string for a
        // missing key.
        Assert.Equal(string.Empty, PlayerPrefs.GetString("emailid"));

        Play.Do("click MessagePanelCloseButton");
        Assert.False(Play.Shows("MessagePanel"));
        Assert.True(Play.Shows("SignInPanel"));
        // Closing the message clears the email field, so the next attempt starts empty.
        Assert.Equal(string.Empty, Play.Get<UnityEngine.UI.InputField>("EmailInput").text);

        // Saved credentials that the server refuses still bring the sign-in screen back instead of
        // signing in.
        SignedIn();
        PlayerPrefs.SetString("emailid", "ann@example.com");
        PlayerPrefs.SetString("password", "wrong");
        Play.Do("click LoginManager _GameSparksEmailLogin");
        Assert.True(Play.Shows("SignInScreen"));
    }

    [Fact]
    public void SavedSignIn()
    {
        SignedIn();
        PlayerPrefs.SetString("emailid", "ann@example.com");
        PlayerPrefs.SetString("password", "secret");
        // Counting first lets Single look only at this click's requests; it fails if the saved
        // credentials are sent more than once.
        int before = GSServer.Requests.Count;
        Play.Do("click LoginManager _GameSparksEmailLogin");
        GSServer.Request auth = GSServer.Requests.Skip(before).Single(r => r.Kind == "Authentication");
        Assert.Equal("ann@example.com", auth.Attributes["userName"]);
        Assert.False(Play.Shows("SignInScreen"));

        // Without Facebook the saved email account signs in and loads.
        Play.Start(null);
        Host.Wait(4);
        PlayerPrefs.SetString("emailid", "ann@example.com");
        PlayerPrefs.SetString("password", "secret");
        Play.Do("click LoginManager _GameSparksEmailLogin");
        // Three cars show that loading ran after the saved email sign-in, since no Facebook user
        // was present.
        Assert.Equal(3, MyGarageManager.instance.CarsInGarage.Count);
    }

    [Fact]
    public void DemoSignInAtStart()
    {
        // Play.Start with no arguments, unlike Start(null), authenticates as demo_player. The
        // tests that call Play.Start() and then Details rely on this path.
        Play.Start();
        Assert.Contains(GSServer.Requests, r => r.Kind == "Authentication" && (string)r.Attributes["userName"] == "demo_player");
    }

    [Fact]
    public void MainMenu()
    {
        SignedIn();
        Assert.Equal("V" + Application.version, Play.Text("VersionText"));
        Play.Do("click SettingsButton");
        Assert.True(Play.Shows("SettingsPanel"));
        Play.Do("click StoreButton");
        Assert.True(Play.Shows("StorePanel"));
        // Scene 1 is reached only when a car is selected, as the next test contrasts.
        Play.Do("click PlayButton");
        Assert.Equal(1, Host.CurrentScene);
    }

    [Fact]
    public void PlayWithoutACarKeepsTheStoryLineAndContinueStillPlays()
    {
        // User 3003 has no car, so PlayButton keeps scene 0 and shows the story line;
        // ContinueButton still loads scene 1.
        Play.Start("3003");
        Host.Wait(4);
        Play.Do("click PlayButton");
        Assert.Equal(0, Host.CurrentScene);
        Assert.True(Play.Shows("StoryLinePanel"));
        Play.Do("click ContinueButton");
        Assert.Equal(1, Host.CurrentScene);
    }

    [Fact]
    public void StoryLineAndInvitationGarage()
    {
        Play.Start();
        // A balance of 5000 with no selected car starts the story line, and DriveButton stays
        // hidden until a car is taken.
        Details("\"BALANCE\":5000");
        Host.Wait(4);
        Assert.True(Play.Shows("StoryLinePanel"));
        Assert.False(Play.Shows("DriveButton"));
        // Next then Previous returns to the first page, where Previous is hidden. Two more Next
        // clicks and a wait of 2 finish the story and open the invitation garage.
        Play.Do("click StoryNextButton", "click StoryPreviousButton");
        Assert.False(Play.Shows("StoryPreviousButton"));
        Play.Do("click StoryNextButton", "click StoryNextButton", "wait 2");
        Assert.True(Play.Shows("InvitationGarage"));
        Assert.False(Play.Shows("MainMenu"));
        // Invitations show one at a time: the first offers 90 a day, and Next moves to another
        // owner's offer at 60.
        Assert.Equal("Daily Rent: 90", Play.Text("InvitationRentText"));
        Play.Do("click InvitationNextButton");
        Assert.Equal("JACK", Play.Text("InvitationOwnerName"));
        Assert.Equal("Daily Rent: 60", Play.Text("InvitationRentText"));

        // Taking an invited car's keys records it in four places. It goes into the garage, into
        // the rental spec with this driver, into the rent table as unavailable, and becomes the
        // selected car. AVAILABLE arrives as a long, hence 0L.
        Play.Do("click InvitationTakeKeysButton");
        Assert.Equal("BOT1", UserDetails.instance.Car_id_select_to_drive);
        Assert.Contains(MyGarageManager.instance.CarsInGarage, c => c.Car_id == "BOT1");
        Assert.Equal("BOT1", SentFor("MY_GARAGE", "BOT1")["CAR_ID"]);
        Assert.Equal("1001", SentFor("RENTED_CAR_SPECIFICATION_SET", "BOT1")["DRIVER_ID"]);
        Assert.Equal(0L, SentFor("CARS_ON_RENT", "BOT1")["AVAILABLE"]);
        Assert.Equal("BOT1", Play.Sent("USER_SELECTED_CAR_SET")["SELECTED_CAR_ID"]);
        Assert.False(Play.Shows("InvitationGarage"));
        Assert.True(Play.Shows("MainMenu"));
        Play.Do("click DriveButton");
        Assert.Equal(1, Host.CurrentScene);
    }

    [Fact]
    public void StoryLineWithoutInvitesShowsTheMandatoryPanel()
    {
        Play.Start();
        // SHOW_INVITES_MANDATORY 1 together with an empty invitation list makes the story line end
        // on the mandatory invite panel.
        Details("\"BALANCE\":5000,\"SHOW_INVITES_MANDATORY\":1");
        GSServer.SetData("FB_FRIENDS_INVITE_GET", "{\"findInvitationsforMe\":[]}");
        Host.Wait(4);
        Play.Do("click StoryNextButton", "click StoryNextButton", "wait 2");
        Assert.True(Play.Shows("MandatoryInvitePanel"));
    }

    [Fact]
    public void MyGarageShowsEachCarWithItsButtons()
    {
        SignedIn();
        Play.Do("click MyGarageButton");
        // The first car is the driven one. It has no rent text, Take Keys is disabled since it is
        // already selected, and Previous is disabled at index 0.
        Assert.Equal("Car ID: 10011", Play.Text("MyGarageCarIdText"));
        Assert.Equal("Driving By: You", Play.Text("MyGarageDriverName"));
        Assert.Equal(string.Empty, Play.Text("MyGarageRentText"));
        Assert.False(Play.Get<UnityEngine.UI.Button>("MyGarageTakeKeysButton").interactable);
        Assert.False(Play.Get<UnityEngine.UI.Button>("MyGaragePreviousButton").interactable);
        Assert.False(Play.Shows("InviteFriendButton") || Play.Shows("CollectMoneyButton") || Play.Shows("ReturnCarButton"));
        Assert.Equal(Play.Balance.ToString(), Play.Text("MyGarageBalanceText"));

        // 10012 is rented out, so it shows its rent of 150 with the collect and on-rent buttons.
        Play.Do("click MyGarageNextButton");
        Assert.Equal("Daily Rent:150", Play.Text("MyGarageRentText"));
        Assert.True(Play.Shows("CollectMoneyButton") && Play.Shows("OnRentButton"));
        Assert.False(Play.Shows("ReturnCarButton"));

        // 20021 is rented from another owner. Return replaces Collect, and Next is disabled at the
        // last index.
        Play.Do("click MyGarageNextButton");
        Assert.Equal("Car ID: 20021", Play.Text("MyGarageCarIdText"));
        Assert.Equal("Daily Rent: 80", Play.Text("MyGarageRentText"));
        Assert.True(Play.Shows("ReturnCarButton"));
        Assert.False(Play.Shows("CollectMoneyButton"));
        Assert.False(Play.Get<UnityEngine.UI.Button>("MyGarageNextButton").interactable);

        Play.Do("click MyGaragePreviousButton");
        Assert.Equal("Car ID: 10012", Play.Text("MyGarageCarIdText"));
    }

    [Fact]
    public void TakeKeys()
    {
        SignedIn();
        // Two Next clicks reach 20021, the rented car, at index 2.
        Play.Do("click MyGarageButton", "click MyGarageNextButton", "click MyGarageNextButton", "click MyGarageTakeKeysButton");
        Assert.Equal("20021", UserDetails.instance.Car_id_select_to_drive);
        Assert.Equal("20021", Play.Sent("USER_SELECTED_CAR_SET")["SELECTED_CAR_ID"]);
        Assert.Equal(0L, SentFor("CARS_ON_RENT", "20021")["AVAILABLE"]);
        Assert.Equal("1001", SentFor("RENTED_CAR_SPECIFICATION_SET", "20021")["DRIVER_ID"]);
        Assert.Equal("1001", SentFor("MY_GARAGE", "20021")["DRIVER_ID"]);
        Assert.False(Play.Get<UnityEngine.UI.Button>("MyGarageTakeKeysButton").interactable);
        // The rented car still shows its owner, not me at the wheel.
        Play.Do("click MyGaragePreviousButton", "click MyGarageNextButton");
        // The driver label on the rented car must not show the signed-in player's name.
        Assert.DoesNotContain("Ann", Play.Text("MyGarageDriverName"));

        // The car driven before is released: mine and free, so it can be driven or rented out.
        Assert.Equal(1L, SentFor("CARS_ON_RENT", "10011")["AVAILABLE"]);
        // Back at index 0, the released car shows its owner rather than its driver and offers both
        // invite and take keys.
        Play.Do("click MyGaragePreviousButton", "click MyGaragePreviousButton");
        Assert.Equal("Owner: You", Play.Text("MyGarageDriverName"));
        Assert.True(Play.Shows("InviteFriendButton"));
        Assert.True(Play.Get<UnityEngine.UI.Button>("MyGarageTakeKeysButton").interactable);
    }

    /// <summary>
    /// Takes the keys of 20021 so 10011 is released, goes back to 10011, opens the invite form and
    /// submits the given rent. The calling test's friend list decides whether a Facebook request is
    /// sent.
    /// </summary>
    static void RentOutMyFreeCar(string rent)
    {
        Play.Do("click MyGarageButton", "click MyGarageNextButton", "click MyGarageNextButton", "click MyGarageTakeKeysButton",
            "click MyGaragePreviousButton", "click MyGaragePreviousButton", "click InviteFriendButton",
            "type RentAmountInput " + rent, "click SubmitButton");
    }

    [Fact]
    public void RentACarToAFriend()
    {
        SignedIn("3003");
        int before = GSServer.Requests.Count;
        RentOutMyFreeCar("120");
        // Exactly one Facebook request was recorded, addressed to friend 3003.
        Assert.Equal("3003", FB.StandInRequests.Single().To);
        // TakeLast(3) fixes the order of the last three events: rent table, invite, then rental
        // spec.
        Assert.Equal(new[] { "CARS_ON_RENT", "FB_FRIENDS_INVITE_SET", "RENTED_CAR_SPECIFICATION_SET" }, EventsSince(before).TakeLast(3));
        Dictionary<string, object> invite = Play.Sent("FB_FRIENDS_INVITE_SET");
        // The invite carries friend, inviter, car and rent as strings. The typed rent, 120, also
        // becomes the car's RENT in the rental spec.
        Assert.Equal(("3003", "1001", "10011", "120"), (invite["INVITED_TO"], invite["INVITED_BY"], invite["CAR_ID"], invite["RENT_AMT"]));
        Assert.Equal("120", SentFor("RENTED_CAR_SPECIFICATION_SET", "10011")["RENT"]);
        Assert.False(Play.Shows("SendInvitationPanel"));
        Assert.Equal("Invitation  Send\n Successfully", Play.Text("InvitationMessageText"));
    }

    [Fact]
    public void RentingToNoFriendPickedIsCancelled()
    {
        // With no friends passed to SignedIn, no one is picked, so the invite is cancelled before
        // any Facebook request or invite event.
        SignedIn();
        RentOutMyFreeCar("120");
        Assert.Equal("You canceled\n invitation", Play.Text("InvitationMessageText"));
        Assert.True(Play.Shows("InvitationPanel"));
        Assert.Empty(FB.StandInRequests);
        Assert.DoesNotContain("FB_FRIENDS_INVITE_SET", Play.Events());
    }

    [Fact]
    public void RentDueAndCollected()
    {
        SignedIn();
        // CAR_RENT_AVAILABLITY sends the car ids as one comma-separated string, hence the split.
        Assert.Contains("10012", ((string)Play.Sent("CAR_RENT_AVAILABLITY")["CAR_ID"]).Split(','));
        Play.Do("click MyGarageButton", "click MyGarageNextButton");
        int balance = Play.Balance;
        // Collecting adds the car's 150 rent and sends the new total: from 4920 after sign-in the
        // balance becomes 5070.
        Play.Do("click CollectMoneyButton");
        Assert.Equal(balance + 150, Play.Balance);
        Assert.Equal((long)Play.Balance, Play.Sent("USER_BALANCE_SET")["BALANCE"]);
        // The collect update carries REQUEST_ID 2, while the daily rent payment carries 1.
        Assert.Equal(2L, SentFor("CARS_ON_RENT", "10012")["REQUEST_ID"]);
        Play.Do("click MyGarageNextButton", "click MyGaragePreviousButton");
        // After moving away and back, Collect is disabled for the rent already taken.
        Assert.False(Play.Get<UnityEngine.UI.Button>("CollectMoneyButton").interactable);
    }

    [Fact]
    public void DailyRentPaidOnceOnANewDay()
    {
        // Empty prefs: the last played day defaults to the day before today.
        SignedIn();
        // Sign-in pays 20021's daily rent of 80 from 5000, giving 4920, and stores today's day.
        Assert.Equal(5000 - 80, Play.Balance);
        Assert.Equal(4920L, Play.Sent("USER_BALANCE_SET")["BALANCE"]);
        Dictionary<string, object> paid = SentFor("CARS_ON_RENT", "20021");
        Assert.Equal(("80", 1L), (paid["RENT"], paid["REQUEST_ID"]));
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("lastPlayedDay"));
        // Waiting again sends no second payment, so there is only one USER_BALANCE_SET.
        Host.Wait(2);
        Assert.Equal(4920, Play.Balance);
        Assert.Single(Play.Events(), "USER_BALANCE_SET");

        // Last played on the last day of last year: today is a new day too.
        Play.Start();
        // Day 31, month 12 of last year differs from today, so the restart charges rent again and
        // the balance is 5000 less 80.
        PlayerPrefs.SetInt("lastPlayedDay", 31);
        PlayerPrefs.SetInt("lastPlayedMonth", 12);
        PlayerPrefs.SetInt("lastPlayedYear", DateTime.Now.Year - 1);
        Play.Restart();
        Host.Wait(4);
        Assert.Equal(4920, Play.Balance);
    }

    [Fact]
    public void DailyRentWaitsUntilTheBalanceCoversRentAndAFullTank()
    {
        // Rent 80 plus a 50-unit tank at 2 a unit: 180.
        Play.Start();
        // 179 is one below the required 180, so nothing is charged and no balance update is sent.
        Details("\"BALANCE\":179");
        Host.Wait(4);
        Assert.Equal(179, Play.Balance);
        Assert.DoesNotContain("USER_BALANCE_SET", Play.Events());

        Play.Start();
        // At exactly 180 the rent is charged, and 180 minus 80 leaves 100.
        Details("\"BALANCE\":180");
        Host.Wait(4);
        Assert.Equal(100, Play.Balance);
    }

    [Fact]
    public void ReturnARentedCar()
    {
        SignedIn();
        // Returning 20021 moves the selection back to 10011 and clears carOnRentInfo. It also
        // removes the car from the garage, frees it at its rent of 80, and empties the rental
        // spec's driver.
        Play.Do("click MyGarageButton", "click MyGarageNextButton", "click MyGarageNextButton", "click MyGarageTakeKeysButton",
            "click ReturnCarButton");
        Assert.Equal("10011", UserDetails.instance.Car_id_select_to_drive);
        Assert.Null(MyGarageManager.instance.carOnRentInfo);
        Assert.DoesNotContain(MyGarageManager.instance.CarsInGarage, c => c.Car_id == "20021");
        Dictionary<string, object> free = SentFor("CARS_ON_RENT", "20021");
        Assert.Equal((1L, "80"), (free["AVAILABLE"], free["RENT"]));
        Assert.Equal(string.Empty, SentFor("RENTED_CAR_SPECIFICATION_SET", "20021")["DRIVER_ID"]);
        Assert.Equal("Car ID: 10011", Play.Text("MyGarageCarIdText"));
    }
}
