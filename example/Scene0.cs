// Scene 0 of the game (sign-in and menus), made in code as the Unity scene file would hold it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using B = Build;

/// <summary>
/// Builds scene 0 in code: manager scripts on their own root objects, then a Canvas holding the
/// not-enough-money panel, the loading screen, the sign-in popup and eight menu panels. It fills
/// each script's fields and binds each button's listener, as a scene file would. Three statics
/// (nem, loading, carImages) are set early in Build and read by later helpers, so NotEnoughMoney,
/// Loading and CarImages must run before LoginScreen, MainMenu, the garages, Showroom and
/// UpgradeGarage. Only MainMenu and StoryLinePanel start active; the other panels are opened by
/// buttons. Names built from prefixes keep repeated parts, such as the three sets of car stats,
/// apart for Program's name lookups.
/// </summary>
public static class Scene0
{
    /// <summary>
    /// The one not-enough-money panel, given to AdsManager and to the car, wheel, colour and decal
    /// upgrade panels.
    /// </summary>
    static NotEnoughMoneyScript nem;
    /// <summary>
    /// The one car showcase, shared by the invitation garage, my garage, the upgrade garage and the
    /// showroom.
    /// </summary>
    static CarImageManager carImages;
    /// <summary>
    /// The loading screen, referenced by LoginManager, LoginScreenManager and MainMenuController.
    /// </summary>
    static GameObject loading;

    public static void Build()
    {
        LoginManager login;
        AdsManager ads;
        // The managers come first; LoginManager and AdsManager are handed back because their
        // fields point into the canvas built next.
        Managers(out login, out ads);

        // Canvas is a plain root object; every panel below is parented to it.
        Transform canvas = B.Obj("Canvas").transform;
        nem = NotEnoughMoney(canvas);
        ads.nemScript = nem;
        loading = Loading(canvas);
        login.loadingScreen = loading;
        login.signinSignupPopup = LoginScreen(canvas);
        // CarImageManager sits on its own root, outside the canvas.
        carImages = CarImages();

        GameObject menu = B.Obj("MainMenu", canvas);
        GameObject story = B.Obj("StoryLinePanel", canvas);
        // These six panels start hidden; menu buttons or scripts show them.
        GameObject invitation = B.Obj("InvitationGarage", canvas, false);
        GameObject garage = B.Obj("MyGaragePanel", canvas, false);
        GameObject showroom = B.Obj("ShowroomPanel", canvas, false);
        GameObject upgrade = B.Obj("UpgradeGaragePanel", canvas, false);
        GameObject store = B.Obj("StorePanel", canvas, false);
        GameObject settings = B.Obj("SettingsPanel", canvas, false);

        GameObject play, buttons;
        // MainMenu hands back the gameplay panel and the button row, which StoryLine needs, so it
        // must run first.
        MainMenu(menu, story, garage, showroom, upgrade, store, settings, out play, out buttons);
        StoryLine(story, menu, invitation, play, buttons);
        InvitationGarage(invitation, story);
        MyGarage(garage);
        Showroom(showroom);
        UpgradeGarage(upgrade);
        Store(store);
        Settings(settings);
    }

    // The managers, each on its own root object named after its script; most keep themselves across scenes.
    static void Managers(out LoginManager login, out AdsManager ads)
    {
        login = B.Add<LoginManager>("LoginManager");
        B.Add<GameServiceManager>("GameServiceManager");
        B.Add<FBData>("FBData");
        B.Add<UserDetails>("UserDetails");
        B.Add<MyGarageManager>("MyGarageManager");
        // The rented-cars list starts empty rather than null.
        B.Add<MyGarageUpgradeManager>("MyGarageUpgradeManager").myCarOnRents = new List<CarInfoScript>();
        B.Add<CarEfficiencyInfoManager>("CarEfficiencyInfoManager");
        B.Add<MyColorUpgradePriceManager>("MyColorUpgradePriceManager");
        B.Add<MyWheelUpgradePriceManager>("MyWheelUpgradePriceManager");
        B.Add<MyDecalUpgradePriceManager>("MyDecalUpgradePriceManager");
        B.Add<MyShowRoomManager>("MyShowRoomManager");
        B.Add<StoreManager>("StoreManager");
        B.Add<LocalPushNotificationManager>("LocalPushNotificationManager");
        ads = B.Add<AdsManager>("AdsManager");
        B.Add<GameSparkLoginManager>("GameSparkLoginManager");
    }

    // Not-enough-money panel: created active, its Awake records the instance and hides it.
    static NotEnoughMoneyScript NotEnoughMoney(Transform canvas)
    {
        NotEnoughMoneyScript n = B.Add<NotEnoughMoneyScript>("NotEnoughMoneyPanel", canvas);
        B.Text("NotEnoughMoneyText", n.transform, "Not enough money");
        // Each button's listener calls the panel script's own method.
        B.Button("WatchAdButton", n.transform, n.WatchAd);
        B.Button("NotEnoughMoneyCloseButton", n.transform, n.ClosePanel);
        return n;
    }

    // Loading screen, shown at start until the player's data has loaded.
    static GameObject Loading(Transform canvas)
    {
        LoadingScript l = B.Add<LoadingScript>("LoadingScreen", canvas);
        l.carIcon = B.Image("LoadingCarIcon", l.transform);
        // The placeholder sprite's name makes Screen print LoadingCarIcon: image "CarIcon".
        l.carIcon.sprite = B.Sprite("CarIcon");
        // The start position is taken from the icon's local position as it was created.
        l.startPosition = l.carIcon.rectTransform.localPosition;
        l.msg = B.Text("LoadingMessageText", l.transform, "Loading...");
        return l.gameObject;
    }

    // Email sign-in / sign-up popup and its message panel; returns the popup screen.
    static GameObject LoginScreen(Transform canvas)
    {
        LoginScreenManager m = B.Add<LoginScreenManager>("LoginScreenManager", canvas);
        // The sign-in screen starts hidden; it is returned and stored as
        // LoginManager.signinSignupPopup.
        m.signIn_signupScreen = B.Obj("SignInScreen", m.transform, false);
        m.signIn_signupPanel = B.Obj("SignInPanel", m.signIn_signupScreen.transform);
        Transform panel = m.signIn_signupPanel.transform;
        m.emailInput = B.Input("EmailInput", panel);
        m.password = B.Input("PasswordInput", panel);
        m.displayname = B.Input("DisplayNameInput", panel);
        // The message text sits on the screen, not on the panel, so it stays visible when the
        // panel alone is hidden.
        m.messagebox = B.Text("SignInMessageText", m.signIn_signupScreen.transform);
        B.Button("SignInButton", panel, m.SignInButton);
        B.Button("SignUpButton", panel, m.SignUpButton);
        m.messagePanel = B.Obj("MessagePanel", m.signIn_signupScreen.transform, false);
        m.messagePanelBox = B.Text("MessagePanelText", m.messagePanel.transform);
        B.Button("MessagePanelCloseButton", m.messagePanel.transform, m.MessagePanelCloseButton);
        // loading was built before this helper was called, so the field is never left null.
        m.loadingScreen = loading;
        return m.signIn_signupScreen;
    }

    // The 3D showcase car, one model per ModelID with paints per ColorID, tyres per TyreID, six decals.
    static CarImageManager CarImages()
    {
        CarImageManager m = B.Add<CarImageManager>("CarImageManager");
        m.showcaseCarProjector = B.Add<Camera>("ShowcaseCamera", m.transform);
        // One CarImageScript per ModelID value; the cast (ModelID)i needs the enum's values to run
        // 0, 1, 2 and so on, in step with the array index.
        m.images = new CarImageScript[Enum.GetValues(typeof(ModelID)).Length];
        for (int i = 0; i < m.images.Length; i++)
        {
            string name = "CarImage" + i;
            // Each car starts hidden; its parts are named after it, such as CarImage0Body or
            // CarImage0TyreFrontLeft1.
            CarImageScript c = B.Add<CarImageScript>(name, m.transform, false);
            m.images[i] = c;
            c.carModelID = (ModelID)i;
            c.carMaterial = B.Add<MeshRenderer>(name + "Body", c.transform);
            // Each car gets its own new texture arrays from B.Paints and B.Decals.
            c.carTextures = B.Paints();
            c.decalTextures = B.Decals();
            // The decal holder starts hidden and has one left and one right decal renderer.
            c.decalParent = B.Obj(name + "Decals", c.transform, false);
            c.decalsMaterial = new MeshRenderer[]
            {
                B.Add<MeshRenderer>(name + "DecalLeft", c.decalParent.transform),
                B.Add<MeshRenderer>(name + "DecalRight", c.decalParent.transform)
            };
            c.tyresFrontLeft = Tyres(c.transform, name + "TyreFrontLeft");
            c.tyresFrontRight = Tyres(c.transform, name + "TyreFrontRight");
            c.tyresBackLeft = Tyres(c.transform, name + "TyreBackLeft");
            c.tyresBackRight = Tyres(c.transform, name + "TyreBackRight");
        }
        return m;
    }

    static GameObject[] Tyres(Transform car, string name)
    {
        // One tyre per TyreID, named with a suffix counting from 1; only the first is active.
        GameObject[] tyres = new GameObject[Enum.GetValues(typeof(TyreID)).Length];
        for (int i = 0; i < tyres.Length; i++)
        {
            tyres[i] = B.Add<MeshRenderer>(name + (i + 1), car, i == 0).gameObject;
        }
        return tyres;
    }

    // Main menu: play/continue, the panels it opens, Google Play buttons and the version text.
    static void MainMenu(GameObject menu, GameObject story, GameObject garage, GameObject showroom,
        GameObject upgrade, GameObject store, GameObject settings, out GameObject play, out GameObject buttons)
    {
        // Both menu scripts sit on the menu object itself.
        MainMenuController c = menu.AddComponent<MainMenuController>();
        MainMenuUIController ui = menu.AddComponent<MainMenuUIController>();
        play = B.Obj("GameplayPanel", menu.transform);
        B.Button("PlayButton", play.transform, c.PlayButton);
        B.Button("ContinueButton", play.transform, c.GameContinueButton);
        buttons = B.Obj("MainMenuButtons", menu.transform);
        Transform t = buttons.transform;
        B.Button("SettingsButton", t, c.SettingButtonClick);
        B.Button("StoreButton", t, c.StoreButtonClcik);
        // These three panels are opened directly; settings and store go through the controller's
        // methods, which get those panels from the fields set below.
        B.Button("MyGarageButton", t, () => garage.SetActive(true));
        B.Button("ShowroomButton", t, () => showroom.SetActive(true));
        B.Button("UpgradeButton", t, () => upgrade.SetActive(true));
        B.Button("AchievementsButton", t, ui.ShowAchievementUIs);
        B.Button("LeaderboardButton", t, ui.ShowLeaderBoard);
        B.Button("GooglePlayButton", t, ui.LoginGooglePlay);
        // versionTxt is private, so it is set by reflection.
        SetField(ui, "versionTxt", B.Text("VersionText", menu.transform));
        // Assigning fields after the buttons exist still works, since the bound methods read these
        // fields only when clicked.
        c.storyLinePanel = story;
        c.mainMenuPanel = menu;
        c.mainMenuButton = buttons;
        c.gameplayPanel = play;
        c.settingPanel = settings;
        c.storePanel = store;
        c.loadingScreenPanel = loading;
    }

    // Story line: three pictures, Next/Previous, then the invitation garage and Drive.
    static void StoryLine(GameObject story, GameObject menu, GameObject invitation, GameObject play, GameObject buttons)
    {
        StoryLineScreenScript s = story.AddComponent<StoryLineScreenScript>();
        Transform t = story.transform;
        // Three placeholder pictures; the first is shown from the start.
        s.storySprite = new Sprite[] { B.Sprite("Story1"), B.Sprite("Story2"), B.Sprite("Story3") };
        s.imageSprite = B.Image("StoryImage", t);
        s.imageSprite.sprite = s.storySprite[0];
        // Index 0 is Next and index 1 is Previous.
        s.storyLineButton = new GameObject[]
        {
            B.Button("StoryNextButton", t, s.NextButtonStoryLine).gameObject,
            B.Button("StoryPreviousButton", t, s.PreviousButtonStoryLine).gameObject
        };
        s.driveButton = B.Button("DriveButton", t, s.Drive).gameObject;
        s.mainMenuScreen = menu;
        s.invitationGarage = invitation;
        s.gameplayPanel = play;
        s.mainMenuButton = buttons;
        s.storyLinePanel = story;
    }

    // Invitation garage: cars friends invited me to drive, with the owner's photo and name.
    static void InvitationGarage(GameObject invitation, GameObject story)
    {
        StoryLineGarageManager g = invitation.AddComponent<StoryLineGarageManager>();
        Transform t = invitation.transform;
        // The invitation garage takes the shared garage fields, prefixed "Invitation".
        Garage(g, "Invitation", t);
        g.photo = B.Image("InvitationOwnerPhoto", t);
        g.nameText = B.Text("InvitationOwnerName", t);
        g.storyLinePanel = story;
        // The invite reminder starts hidden, and its close button only hides it again.
        g.mandatoryInviteInfoPanel = B.Obj("MandatoryInvitePanel", t, false);
        B.Text("MandatoryInviteText", g.mandatoryInviteInfoPanel.transform, "Invite your friends to get a taxi to drive");
        B.Button("MandatoryInviteCloseButton", g.mandatoryInviteInfoPanel.transform,
            () => g.mandatoryInviteInfoPanel.SetActive(false));
    }

    // The fields every garage shares (GarageManager).
    static void Garage(GarageManager g, string prefix, Transform t)
    {
        // The prefix names each part, such as InvitationCarStats or InvitationStrengthMeter, so
        // the garages' meters don't clash.
        g.carStatsScript = CarStats(prefix, t);
        // Each garage starts with an empty car list.
        g.carsInGarage = new List<CarInfoScript>();
        g.nextButton = B.Button(prefix + "NextButton", t, g.NextButtonClicked);
        g.previousButton = B.Button(prefix + "PreviousButton", t, g.PreviousButtonClicked);
        g.takeKeysButton = B.Button(prefix + "TakeKeysButton", t, g.TakeKeys);
        g.rent_Amt_Text = B.Text(prefix + "RentText", t);
        // carImages must already exist, so CarImages has to run before any garage.
        g.carImageManager = carImages;
    }

    static CarStatsScript CarStats(string prefix, Transform parent)
    {
        CarStatsScript s = B.Add<CarStatsScript>(prefix + "CarStats", parent);
        Transform t = s.transform;
        s.strengthMeter = B.Slider(prefix + "StrengthMeter", t);
        s.handlingMeter = B.Slider(prefix + "HandlingMeter", t);
        s.accelerationMeter = B.Slider(prefix + "AccelerationMeter", t);
        s.fuelTankMeter = B.Slider(prefix + "FuelTankMeter", t);
        s.maxStrengthAmt = B.Text(prefix + "MaxStrengthText", t);
        s.maxHandlingAmt = B.Text(prefix + "MaxHandlingText", t);
        s.maxAccelerationAmt = B.Text(prefix + "MaxAccelerationText", t);
        s.maxFuelTankAmt = B.Text(prefix + "MaxFuelTankText", t);
        return s;
    }

    // My garage: my cars, take keys, rent to a friend (send-invitation panel), collect, return.
    static void MyGarage(GameObject panel)
    {
        MyGaragePanelScript p = panel.AddComponent<MyGaragePanelScript>();
        // Close runs on the panel script before the panel is hidden.
        B.Button("MyGarageCloseButton", panel.transform, () => { p.Close(); panel.SetActive(false); });
        // FBInvitationOnCar is a root object, outside the panel, so it stays active while My
        // Garage is hidden.
        B.Add<FBInvitationOnCar>("FBInvitationOnCar");
        MyGarageScript g = B.Add<MyGarageScript>("MyGarage", panel.transform);
        Transform t = g.transform;
        Garage(g, "MyGarage", t);
        g.photo = B.Image("MyGarageDriverPhoto", t);
        g.nameText = B.Text("MyGarageDriverName", t);
        g.cardID = B.Text("MyGarageCarIdText", t);
        g.profitAmount = B.Text("MyGarageProfitText", t);
        g.balanceAmt = B.Text("MyGarageBalanceText", t);
        g.returnCarButton = B.Button("ReturnCarButton", t, g.ReturnCar);
        g.takeBackCarButton = B.Button("TakeBackCarButton", t, g.TakeBackCar);
        g.collectMoneyButton = B.Button("CollectMoneyButton", t, g.CollectMoney);
        // OnRentButton gets no listener here.
        g.onRentButton = B.Button("OnRentButton", t);

        // The rent-amount panel starts hidden: InviteFriendButton shows it, its close button hides
        // it, and Submit goes to MyGarageScript.
        SendInvitationPanelScript send = B.Add<SendInvitationPanelScript>("SendInvitationPanel", t, false);
        g.setamtDetails = send.gameObject;
        g.rentAmtSetInput = B.Input("RentAmountInput", send.transform);
        B.Button("SubmitButton", send.transform, g.Submit);
        B.Button("SendInvitationCloseButton", send.transform, () => send.gameObject.SetActive(false));
        g.inviteFBFriendsButton = B.Button("InviteFriendButton", t, () => send.gameObject.SetActive(true));

        // The sent-invitation message starts hidden; MyGarageScript holds it as sucessfullMsg.
        InvitationPanelScript sent = B.Add<InvitationPanelScript>("InvitationPanel", t, false);
        g.sucessfullMsg = sent.gameObject;
        g.msgBox = B.Text("InvitationMessageText", sent.transform);
        g.closeButton = B.Button("InvitationCloseButton", sent.transform, () => sent.gameObject.SetActive(false)).gameObject;
    }

    // Showroom: cars to buy with stat meters and price.
    static void Showroom(GameObject showroom)
    {
        ShowroomScript s = showroom.AddComponent<ShowroomScript>();
        Transform t = showroom.transform;
        s.balanceAmt = B.Text("ShowroomBalanceText", t);
        s.priceAmount = B.Text("ShowroomPriceText", t);
        s.nextButton = B.Button("ShowroomNextButton", t, s.NextButtonClicked);
        s.previousButton = B.Button("ShowroomPreviousButton", t, s.PreviousButtonClicked);
        // The showroom is not a GarageManager, so its meters, arrows and car images are set here
        // rather than through Garage.
        s.carStatsScript = CarStats("Showroom", t);
        s.carImageManager = carImages;
        B.Button("BuyCarButton", t, s.BuyCar);
        B.Button("ShowroomCloseButton", t, () => { s.Close(); showroom.SetActive(false); });
        // The purchase confirmation starts hidden.
        s.confirmationPanel = B.Obj("BuyConfirmationPanel", t, false);
        B.Text("BuyConfirmationText", s.confirmationPanel.transform, "The car is in your garage");
        B.Button("BuyConfirmationCloseButton", s.confirmationPanel.transform, () => s.confirmationPanel.SetActive(false));
    }

    // Upgrade showcase with its tabs and the stat, wheel, colour and decal panels.
    static void UpgradeGarage(GameObject upgrade)
    {
        UpgradeGarageShowcaseScript s = upgrade.AddComponent<UpgradeGarageShowcaseScript>();
        Transform t = upgrade.transform;
        Garage(s, "UpgradeShowcase", t);
        s.balanceAmt = B.Text("UpgradeBalanceText", t);
        s.carBuyingAmount = B.Text("UpgradeCarBuyingAmountText", t);
        // UpgradeBuyButton gets no listener here.
        s.buyButton = B.Button("UpgradeBuyButton", t);
        B.Button("UpgradeCloseButton", t, () => { s.Close(); upgrade.SetActive(false); });
        UpgradeOptionsPanelScript tabs = B.Add<UpgradeOptionsPanelScript>("UpgradeOptionsPanel", t);

        // The car panel starts active as the default tab; the wheel, colour and decal panels start
        // hidden.
        UpgradeCarPanelScript car = B.Add<UpgradeCarPanelScript>("UpgradeCarPanel", t);
        // stats and buys line up by index: index 1 pairs FuelTank with BuyFuelTankSize, giving
        // UpgradeFuelTankMeter and BuyFuelTankButton.
        string[] stats = { "Strength", "FuelTank", "Acceleration", "Handling" };
        Action[] buys = { car.BuyStrength, car.BuyFuelTankSize, car.BuyAcceleration, car.BuyHandling };
        // Four slots each, one per stat above.
        car.meter = new Slider[4];
        car.costs = new Text[4];
        car.currentAmt = new Text[4];
        car.nextAmt = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            car.meter[i] = B.Slider("Upgrade" + stats[i] + "Meter", car.transform);
            car.costs[i] = B.Text("Upgrade" + stats[i] + "Cost", car.transform);
            car.currentAmt[i] = B.Text("Upgrade" + stats[i] + "Current", car.transform);
            car.nextAmt[i] = B.Text("Upgrade" + stats[i] + "Next", car.transform);
            B.Button("Buy" + stats[i] + "Button", car.transform, buys[i]);
        }
        car.upgradeGarageShowcaseScript = s;
        car.nemScript = nem;

        UpgradeWheelPanelScript wheel = B.Add<UpgradeWheelPanelScript>("UpgradeWheelPanel", t, false);
        // Items fills the panel's cost, pay-button and toggle arrays through its out parameters.
        Items(wheel.transform, "Wheel",
            new Action[] { wheel.BuyWheelType1, wheel.BuyWheelType2, wheel.BuyWheelType3, wheel.BuyWheelType4, wheel.BuyWheelType5, wheel.BuyWheelType6 },
            new Action[] { wheel.ShowWheelType1, wheel.ShowWheelType2, wheel.ShowWheelType3, wheel.ShowWheelType4, wheel.ShowWheelType5, wheel.ShowWheelType6 },
            out wheel.costs, out wheel.payButtons, out wheel.wheelsToggleButtons);
        wheel.upgradeGarageShowcaseScript = s;
        wheel.nemscript = nem;

        UpgradeColorPanelScript color = B.Add<UpgradeColorPanelScript>("UpgradeColorPanel", t, false);
        Items(color.transform, "Color",
            new Action[] { color.BuyColorType1, color.BuyColorType2, color.BuyColorType3, color.BuyColorType4, color.BuyColorType5, color.BuyColorType6 },
            new Action[] { color.ShowColorType1, color.ShowColorType2, color.ShowColorType3, color.ShowColorType4, color.ShowColorType5, color.ShowColorType6 },
            out color.costs, out color.payButtons, out color.colorsToggleButtons);
        color.upgradeGarageShowcaseScript = s;
        color.nemscript = nem;

        UpgradeDecalPanelScript decal = B.Add<UpgradeDecalPanelScript>("UpgradeDecalPanel", t, false);
        Items(decal.transform, "Decal",
            new Action[] { decal.BuyDecalType1, decal.BuyDecalType2, decal.BuyDecalType3, decal.BuyDecalType4, decal.BuyDecalType5, decal.BuyDecalType6 },
            new Action[] { decal.ShowDecalType1, decal.ShowDecalType2, decal.ShowDecalType3, decal.ShowDecalType4, decal.ShowDecalType5, decal.ShowDecalType6 },
            out decal.costs, out decal.payButtons, out decal.decalsToggleButtons);
        decal.upgradeGarageShowcaseScript = s;
        decal.nemscript = nem;

        // The showcase and the tab strip are given each panel only after all four are built.
        s.upgradeCarPanelScript = car;
        s.upgradeWheelPanelScript = wheel;
        s.upgradeColorPanelScript = color;
        s.upgradeDecalPanelScript = decal;
        tabs.carPanel = car.gameObject;
        tabs.wheelPanel = wheel.gameObject;
        tabs.colorPanel = color.gameObject;
        tabs.decalPanel = decal.gameObject;
        tabs.carUpgradeButton = B.Button("CarTabButton", tabs.transform, tabs.EnableUpgradeCarPanelButton);
        tabs.wheelUpgradeButton = B.Button("WheelTabButton", tabs.transform, tabs.EnableUpgradeWheelsPanelButton);
        tabs.colorUpgradeButton = B.Button("ColorTabButton", tabs.transform, tabs.EnableUpgradeColorPanelButton);
        tabs.decalUpgradeButton = B.Button("DecalTabButton", tabs.transform, tabs.EnableUpgradeDecalPanelButton);
    }

    // Six priced items with a preview toggle (in a group) and a pay button each.
    static void Items(Transform panel, string kind, Action[] buy, Action[] show,
        out Text[] costs, out Button[] pay, out Toggle[] toggles)
    {
        // The group sits on the panel itself; allowSwitchOff lets every toggle be off at once.
        ToggleGroup group = panel.gameObject.AddComponent<ToggleGroup>();
        group.allowSwitchOff = true;
        costs = new Text[buy.Length];
        pay = new Button[buy.Length];
        toggles = new Toggle[buy.Length];
        for (int i = 0; i < buy.Length; i++)
        {
            // Copying show[i] into a local inside the loop gives each listener its own action.
            Action preview = show[i];
            toggles[i] = B.Toggle(kind + "Toggle" + (i + 1), panel);
            toggles[i].group = group;
            // A preview runs only when a toggle turns on; the toggle the group switches off calls
            // nothing.
            toggles[i].onValueChanged.AddListener(on => { if (on) { preview(); } });
            costs[i] = B.Text(kind + "Cost" + (i + 1), panel);
            // Buttons are named like BuyWheel1Button; the loop runs to buy.Length, so show must be
            // at least as long.
            pay[i] = B.Button("Buy" + kind + (i + 1) + "Button", panel, buy[i]);
        }
    }

    // Store: seven items, their description popup with Buy/Close/Cancel.
    static void Store(GameObject store)
    {
        StoreScreenScript s = store.AddComponent<StoreScreenScript>();
        Transform t = store.transform;
        s.balanceAmt = B.Text("StoreBalanceText", t);
        // names and clicks line up by index, and items is read back in that same order.
        string[] names = { "CashTruck", "TreasureBox", "PiggyBank", "CreditCard", "OneDayWallet", "Insurance", "UpgradeLimit" };
        Action[] clicks = { s.CashTruckClick, s.TreasureBoxClick, s.PigyBankClick, s.CreditCardClick,
            s.OneDayWalletClicked, s.InsuranceClicked, s.UpgradeCCardLimitClicked };
        GameObject[] items = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            items[i] = B.Button(names[i], t, clicks[i]).gameObject;
        }
        s.cashTruck = items[0];
        s.treasureBox = items[1];
        s.pigiBank = items[2];
        s.creditCard = items[3];
        s.oneDayUWallet = items[4];
        s.insurance = items[5];
        s.upgradeLimit = items[6];
        GameObject d = B.Obj("StoreDescriptionPanel", t, false);
        s.descriptionPanel = d;
        s.headingText = B.Text("StoreHeadingText", d.transform);
        s.msgText = B.Text("StoreMessageText", d.transform);
        s.buyButton = B.Button("StoreBuyButton", d.transform, s.BuyButton);
        // Close and Cancel both just hide the description panel.
        s.closeButton = B.Button("StoreDescriptionCloseButton", d.transform, () => d.SetActive(false));
        s.cancelButton = B.Button("StoreCancelButton", d.transform, () => d.SetActive(false));
        // The store's own close calls CloseButton before hiding the panel.
        B.Button("StoreCloseButton", t, () => { s.CloseButton(); store.SetActive(false); });
    }

    // Settings: sound/music (AudioSettings, AudioManager), control type, and the tagged music source.
    static void Settings(GameObject settings)
    {
        // Both settings scripts sit on the settings panel itself.
        AudioSettings a = settings.AddComponent<AudioSettings>();
        SettingPanelPopUp p = settings.AddComponent<SettingPanelPopUp>();
        Transform t = settings.transform;
        // Sound and music start on, with text "ON".
        a.soundButton = B.Toggle("SoundToggle", t, true);
        a.musicButton = B.Toggle("MusicToggle", t, true);
        a.soundText = B.Text("SoundText", t, "ON");
        a.musicText = B.Text("MusicText", t, "ON");
        Button sound = B.Button("SoundOnOffButton", t, a.SoundONOFFButtonClicked);
        Button music = B.Button("MusicOnOffButton", t, a.MusicONOFFButtonClicked);
        // The two control toggles start off, and allowSwitchOff lets both stay off.
        ToggleGroup controls = B.Add<ToggleGroup>("ControlToggles", t);
        controls.allowSwitchOff = true;
        p.screenTouch_Toggle = B.Toggle("ScreenTouchToggle", controls.transform);
        p.acceleration_Toggle = B.Toggle("AccelerometerToggle", controls.transform);
        p.screenTouch_Toggle.group = controls;
        p.acceleration_Toggle.group = controls;
        // Only switching a toggle on calls its handler.
        p.screenTouch_Toggle.onValueChanged.AddListener(on => { if (on) { p.ScreenTouchClicked(); } });
        p.acceleration_Toggle.onValueChanged.AddListener(on => { if (on) { p.AccelerationTouchClicked(); } });
        B.Button("SettingsCloseButton", t, () => settings.SetActive(false));

        // The music source is a root object tagged "Music", with a one-sample placeholder clip at
        // 44100 Hz.
        AudioSource musicSource = B.Add<AudioSource>("Music");
        musicSource.gameObject.tag = "Music";
        musicSource.clip = AudioClip.Create("MenuMusic", 1, 1, 44100, false);
        AudioManager m = B.Add<AudioManager>("AudioManager");
        m.soundText = a.soundText;
        m.musicText = a.musicText;
        // Both on/off buttons go to AudioManager, and its sound and music texts are the same Text
        // objects AudioSettings holds.
        m.SoundButton = new Button[] { sound, music };
        m._SoundClip = new AudioClip[] { AudioClip.Create("ButtonSound", 1, 1, 44100, false) };
        m.musicPlayer = new AudioSource[] { musicSource };
        // Each toggle change also reaches AudioManager, besides the Toggle AudioSettings holds.
        a.soundButton.onValueChanged.AddListener(m.OnSoundButtonClcik);
        a.musicButton.onValueChanged.AddListener(m.OnMusicButtonClcik);
    }

    // A [SerializeField] private field, as the scene file sets it.
    static void SetField(object target, string name, object value)
    {
        // The field is looked up among the target's non-public instance fields; a wrong name makes
        // GetField return null, and the call then throws.
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
