// Scene 1, the city, as its Unity scene file would hold it: the taxi, the HUD and popups, the
// passengers, drop-off markers, petrol pump, repair shop, traffic and buildings.
// The taxi starts at the origin facing +z. Ahead along x = 0: passengers at the roadside, the
// drop-off markers, an AI car that grazes the lane, the cop car, a dead-end building. Behind: the
// petrol pump, the repair shop, an AI car across the lane, a building. The tow truck leaves the
// taxi at the two yards GameUIController.CloseTowingPopup names, each with a building behind.
using System;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Make = global::Build;

/// <summary>
/// Every scene object is created in code here. Build is the only public method, and each helper
/// gives its objects the names, parents and positions that the game scripts are wired to.
/// </summary>
public static class Scene1
{
    /// <summary>
    /// At the origin this body spans x from -1 to 1 and z from -1.5 to 1.5. These are the numbers
    /// that the detector, passenger and traffic placements below are measured against.
    /// </summary>
    static readonly Vector3 TaxiSize = new Vector3(2f, 1.5f, 3f);
    /// <summary>
    /// Every AI car gets this box, which is 4 long, so a car centred at z = 130 spans z 128 to 132.
    /// </summary>
    static readonly Vector3 CarSize = new Vector3(2f, 1.5f, 4f);
    /// <summary>
    /// The roadside points alternate between the two sides of the lane, and each one also fixes
    /// where that passenger's footpath node goes.
    /// </summary>
    static readonly Vector3[] PassengerSpots = { new Vector3(2f, 0f, 8f), new Vector3(-2f, 0f, 14f), new Vector3(2f, 0f, 20f) };
    static readonly float[] DestinationZ = { 50f, 70f, 90f, 110f };
    /// <summary>
    /// Each z value gets a pair of blocks, one at x = -12 and one at x = 12, so these eight values
    /// give sixteen side buildings.
    /// </summary>
    static readonly float[] SideBuildingZ = { -45f, -25f, 25f, 55f, 85f, 115f, 145f, 175f };

    /// <summary>
    /// Taxi runs first because Ui wires the taxi's pedals, wheel and fare buttons. Ui must run
    /// before Stations, whose HUD buttons are parented to the controller and open its popups.
    /// </summary>
    public static void Build()
    {
        TaxiCarScript taxi = Taxi();
        GameUIController ui = Ui(taxi);
        Passengers();
        Destinations();
        Stations(ui);
        Traffic();
        Buildings();
        Make.Text("ScreenLogger", null, "Log").gameObject.AddComponent<ScreenLogger>();
        // Unity UI needs an EventSystem in the scene before any button, toggle or slider built
        // below receives pointer input.
        Make.Add<EventSystem>("EventSystem");
    }

    // MyTaxi: the solid body, detectors, navigator, one visual per car model, effects and cameras.
    static TaxiCarScript Taxi()
    {
        GameObject car = Make.Obj("MyTaxi");
        car.tag = "Player";
        // The taxi body is solid rather than a trigger, so it is the body itself that strikes AI
        // cars and building blocks.
        Make.Box(car, TaxiSize, false);
        TaxiCarScript taxi = car.AddComponent<TaxiCarScript>();

        // The code drives forward while rearDetector is clear and reverses while frontDetector is
        // clear, so each field gets the box on the side it guards.
        taxi.rearDetector = Detector("FrontDetector", taxi, CollisionDetectorType.Front, 2.6f);
        taxi.frontDetector = Detector("RearDetector", taxi, CollisionDetectorType.Rear, -2.6f);

        LookAtDestination navigator = Make.Add<LookAtDestination>("Navigator", car.transform);
        navigator.navigationPointer = Make.Text("NavigationArrow", navigator.transform, "Follow the arrow to the destination").gameObject;
        // The pointer is created and then deactivated, so the navigation arrow starts hidden.
        navigator.navigationPointer.SetActive(false);

        Transform visual = Make.Add<SetSelectedTaxiVisual>("TaxiVisual", car.transform).transform;
        // There is one slot per ModelID value, so carVisualUpgradeScripts[i] holds the visual for
        // model i.
        taxi.carVisualUpgradeScripts = new GameObject[Enum.GetValues(typeof(ModelID)).Length];
        for (int m = 0; m < taxi.carVisualUpgradeScripts.Length; m++)
        {
            // Only model 0 is created active; the other models start hidden under TaxiVisual.
            taxi.carVisualUpgradeScripts[m] = CarModel("TaxiModel" + m, visual, m == 0).gameObject;
        }
        // The current visual script starts as model 0's, which matches the one active model.
        taxi.carVisualUpgrade = taxi.carVisualUpgradeScripts[0].GetComponent<CarVisualUpgrade>();

        taxi.hitDamageEffect = Make.Add<ParticleSystem>("HitDamageEffect", car.transform, false);
        taxi.hitCompleteEffect = Make.Add<ParticleSystem>("HitCompleteEffect", car.transform, false);
        return taxi;
    }

    // A chase and a top camera riding on the taxi, and a city camera that follows it.
    static GameObject[] Cameras(Transform taxi)
    {
        // The chase camera is the only camera created active. It is element 0 of the returned
        // array, which matches currentCameraIndex = 0 in Ui.
        Camera chase = Make.Add<Camera>("MainCamera", taxi);
        // The offset is local to the taxi, 3 up and 7 behind, so the camera stays behind the car
        // as it turns.
        chase.transform.localPosition = new Vector3(0f, 3f, -7f);
        Camera top = Make.Add<Camera>("TopCamera", taxi, false);
        top.transform.localPosition = new Vector3(0f, 25f, 0f);
        // A null parent puts this camera at the scene root, so it does not move with the taxi and
        // tracks it through destinationTransform instead.
        LookAtCamera city = Make.Add<LookAtCamera>("CityCamera", null, false);
        city.gameObject.AddComponent<Camera>();
        city.transform.position = new Vector3(15f, 20f, -15f);
        city.destinationTransform = taxi;
        return new GameObject[] { chase.gameObject, top.gameObject, city.gameObject };
    }

    // A trigger box just past the reach of the taxi's 2-unit rays, which would stop at it.
    static CollisionDetector Detector(string name, TaxiCarScript taxi, CollisionDetectorType type, float z)
    {
        CollisionDetector detector = Make.Add<CollisionDetector>(name, taxi.transform);
        // Worked from TaxiSize: the body ends at z = ±1.5, and a 1-unit box centred at ±2.6 spans
        // 2.1 to 3.1, leaving a 0.6 gap past each bumper.
        detector.transform.localPosition = new Vector3(0f, 0f, z);
        // The box reaches only half a unit either side of the centre line, much narrower than the
        // 2-unit body.
        Make.Box(detector.gameObject, Vector3.one, true);
        detector.myType = type;
        detector.carScript = taxi;
        // The list starts empty rather than null.
        detector.myCollisions = new List<Collider>();
        return detector;
    }

    // A car model: body, two decals, and per wheel one tyre object per TyreID.
    static CarVisualUpgrade CarModel(string name, Transform parent, bool active)
    {
        // Only model 0 is made active. Everything added below is a child of the model, so it is
        // hidden along with an inactive model.
        CarVisualUpgrade model = Make.Add<CarVisualUpgrade>(name, parent, active);
        model.carMaterial = Make.Add<MeshRenderer>(name + "Body", model.transform);
        model.carTextures = Make.Paints();
        // The decal holder starts inactive, which hides both decals until it is switched on.
        model.decalParent = Make.Obj(name + "Decals", model.transform, false);
        model.decalsMaterial = new MeshRenderer[]
        {
            Make.Add<MeshRenderer>(name + "DecalLeft", model.decalParent.transform),
            Make.Add<MeshRenderer>(name + "DecalRight", model.decalParent.transform)
        };
        model.decalTextures = Make.Decals();
        // Each wheel gets its own array from Tyres, and every tyre object is parented to the
        // model, not to a wheel object.
        model.tyresFrontLeft = Tyres(name + "TyreFrontLeft", model.transform);
        model.tyresFrontRight = Tyres(name + "TyreFrontRight", model.transform);
        model.tyresBackLeft = Tyres(name + "TyreBackLeft", model.transform);
        model.tyresBackRight = Tyres(name + "TyreBackRight", model.transform);
        return model;
    }

    static GameObject[] Tyres(string name, Transform parent)
    {
        // Enum names give both the number of tyre objects and the suffix that is appended to each
        // wheel's name.
        string[] types = Enum.GetNames(typeof(TyreID));
        GameObject[] tyres = new GameObject[types.Length];
        for (int t = 0; t < tyres.Length; t++)
        {
            // Only the first TyreID's object starts active, so each wheel shows a single tyre.
            tyres[t] = Make.Add<MeshRenderer>(name + types[t], parent, t == 0).gameObject;
        }
        return tyres;
    }

    // GameUIController: the HUD, pedals, wheel and every popup.
    static GameUIController Ui(TaxiCarScript taxi)
    {
        GameUIController ui = Make.Add<GameUIController>("GameUIController");
        Transform root = ui.transform;
        ui.TaxiPosition = taxi.transform;
        // The controller holds all three cameras, and all of them follow the same taxi transform.
        ui.cameras = Cameras(taxi.transform);
        ui.currentCameraIndex = 0;

        ui.pocketAmount = Make.Text("BalanceText", root, "$0");
        ui.damageMeter = Make.Slider("DamageMeter", root);
        ui.fuelMeter = Make.Slider("FuelMeter", root);
        ui.timerText = Make.Text("TimerText", root);
        ui.gameUIFairAmtText = Make.Text("FareText", root);
        ui.messageBox = Make.Text("MessageBox", root);
        // The lambdas capture ui, so the controller method runs when the button is clicked, not
        // while the scene is being built.
        Make.Button("CameraSwitchButton", root, () => ui.SwitchCamera());
        Make.Button("LoggerButton", root, () => ui.SwitchLogger());
        Controls(ui, taxi);

        Pickup(ui, taxi);
        DropOff(ui);
        CopFine(ui);
        Tow(ui);
        Station(ui);
        Payment(ui);
        Pause(ui);
        Settings(ui);
        Garage(ui);

        // Like every Popup, the achievement popup starts inactive; the bonus is collected through
        // its own script rather than through the controller.
        ui.AchievmentPopup = Popup("AchievementBonusPopup", root);
        AchievementBonusPopup bonus = ui.AchievmentPopup.AddComponent<AchievementBonusPopup>();
        ui.AchievmentText = Make.Text("AchievementText", ui.AchievmentPopup.transform, "Achievement unlocked! Collect your bonus");
        Make.Button("CollectBonusButton", ui.AchievmentPopup.transform, () => bonus.CollectBonus());

        // Held by an inactive holder, as a prefab asset: copies are made active at the root.
        GameObject prefabs = Make.Obj("Prefabs", null, false);
        // The template lives under the inactive Prefabs holder, so it never shows itself.
        // ScoreBubble is added to the template so that every copy carries it.
        ui.bubblePrefab = Make.Text("ScoreBubble", prefabs.transform).gameObject;
        ui.bubblePrefab.AddComponent<ScoreBubble>();
        return ui;
    }

    // The pedals and the wheel: their scripts add the EventTrigger entries in Start.
    static void Controls(GameUIController ui, TaxiCarScript taxi)
    {
        // Each pedal is one Image with its script on the same object, and UI_Element points back
        // to that image.
        Image accelerate = Make.Image("AcceleratePedal", ui.transform);
        taxi.forwardAcclerateWheel = accelerate.gameObject.AddComponent<ForwardAcclerateWheel>();
        taxi.forwardAcclerateWheel.UI_Element = accelerate;
        Image brake = Make.Image("BrakePedal", ui.transform);
        taxi.backAcclerateWheel = brake.gameObject.AddComponent<BackAcclerateWheel>();
        taxi.backAcclerateWheel.UI_Element = brake;
        Image wheel = Make.Image("SteeringWheel", ui.transform);
        taxi.steeringWheel = wheel.gameObject.AddComponent<SteeringWheel>();
        ui.steeringWeel = wheel.gameObject;
    }

    static GameObject Popup(string name, Transform parent)
    {
        // Created inactive with a background Image, so a popup shows only when some script
        // activates it.
        GameObject popup = Make.Obj(name, parent, false);
        popup.AddComponent<Image>();
        return popup;
    }

    static void Pickup(GameUIController ui, TaxiCarScript taxi)
    {
        ui.pickupMessagePopup = Popup("PickupPopup", ui.transform);
        Transform popup = ui.pickupMessagePopup.transform;
        popup.gameObject.AddComponent<CallingTaxiPopup>();
        ui.pickupPanelFairAmountText = Make.Text("PickupFareText", popup);
        ui.MessageTextPickup = Make.Text("PickupDestinationText", popup);
        // Accept and reject call the taxi's methods directly, not the controller's.
        Make.Button("AcceptFareButton", popup, () => taxi.AcceptFair());
        Make.Button("RejectFareButton", popup, () => taxi.RejectFair());
    }

    static void DropOff(GameUIController ui)
    {
        ui.reachDestinationPopup = Popup("DropOffPopup", ui.transform);
        Transform popup = ui.reachDestinationPopup.transform;
        Make.Text("DropOffText", popup, "Destination reached, fare paid");
        ui.FareAmount = Make.Text("DropOffFareText", popup);
        Make.Button("DropOffCloseButton", popup, () => ui.closeDestionationPopop());
    }

    static void CopFine(GameUIController ui)
    {
        ui.copFinePopupPanel = Popup("CopFinePopup", ui.transform);
        Transform popup = ui.copFinePopupPanel.transform;
        CopFinePopUpScript fine = popup.gameObject.AddComponent<CopFinePopUpScript>();
        // The amount is joined into the text once, at build time, so the popup shows
        // Game.copFineAmount as it was when the scene was built.
        Make.Text("CopFineText", popup, "Fine $" + Game.copFineAmount);
        fine.lockImageCreditCard = Make.Image("CardLockImage", popup).gameObject;
        fine.lockImageOneDayUnlimited = Make.Image("WalletLockImage", popup).gameObject;
        // Cash payment is wired to OnCloseButton, while card and wallet payments each have their
        // own method.
        Make.Button("CopPayCashButton", popup, () => fine.OnCloseButton());
        Make.Button("CopPayCardButton", popup, () => fine.CreditCardPayment());
        Make.Button("CopPayWalletButton", popup, () => fine.PaymentThroughOneDayUnlimitedWallet());

        // The low-funds popup is built here but belongs to the controller, which closes it through
        // EnoughMoneyPopupClose.
        ui.enoughBalancePopup = Popup("LowFundsPopup", ui.transform);
        Make.Text("LowFundsText", ui.enoughBalancePopup.transform, "Not enough money");
        Make.Button("LowFundsCloseButton", ui.enoughBalancePopup.transform, () => ui.EnoughMoneyPopupClose());
    }

    static void Tow(GameUIController ui)
    {
        ui.towVanPopup = Popup("TowVanPopup", ui.transform);
        TowVanPopupScript tow = ui.towVanPopup.AddComponent<TowVanPopupScript>();
        tow.towingCharge = Make.Text("TowChargeText", ui.towVanPopup.transform);
        // The tow popup has a pay button and no close button.
        Make.Button("TowPayButton", ui.towVanPopup.transform, () => tow.TowinPopupPay());
    }

    // The petrol pump and repair shop popups.
    static void Station(GameUIController ui)
    {
        ui.petrolPumpPopupPanel = Popup("PetrolPumpPopup", ui.transform);
        Transform pump = ui.petrolPumpPopupPanel.transform;
        PetrolPumpPopUpScript petrol = pump.gameObject.AddComponent<PetrolPumpPopUpScript>();
        Make.Text("PetrolPumpText", pump, "Fill the tank?");
        // Each button's second listener readies the mode-of-payment buttons for what is paid for.
        Make.Button("FuelItButton", pump, () =>
        {
            petrol.FuelIt();
            // ModeofPaymentPanel is looked up only when the button is clicked, because Payment
            // assigns that field after Station has already run.
            ui.ModeofPaymentPanel.GetComponent<ModeofPayment>().PrepairButtons();
        });
        Make.Button("PetrolPumpCloseButton", pump, () => petrol.CloseDailaouge());

        ui.autoRepairPopupPanel = Popup("AutoRepairPopup", ui.transform);
        Transform shop = ui.autoRepairPopupPanel.transform;
        AutoRepairPopupScript repair = shop.gameObject.AddComponent<AutoRepairPopupScript>();
        Make.Text("AutoRepairText", shop, "Repair the taxi?");
        Make.Button("RepairItButton", shop, () =>
        {
            repair.AutoRepairIt();
            ui.ModeofPaymentPanel.GetComponent<ModeofPayment>().PrepairButtons();
        });
        // Upgrade is wired to the repair script; the garage's close button returns to this popup
        // through ShowAutoRepairPopup.
        Make.Button("UpgradeButton", shop, () => repair.UpgradeButtonClick());
        Make.Button("AutoRepairCloseButton", shop, () => repair.CloseDailaouge());
    }

    // Mode of payment for fuel and repairs, and the not-enough-money panel it opens.
    static void Payment(GameUIController ui)
    {
        ui.ModeofPaymentPanel = Popup("ModeOfPaymentPopup", ui.transform);
        Transform popup = ui.ModeofPaymentPanel.transform;
        ModeofPayment payment = popup.gameObject.AddComponent<ModeofPayment>();
        payment.messageBox = Make.Text("PaymentMessageText", popup);
        payment.payButton = Make.Button("PayCashButton", popup, () => payment.PaymentThroughAmountDeduction());
        payment.cardPaymentButton = Make.Button("PayCardButton", popup, () => payment.PaymentThroughCCard());
        payment.insuranceButton = Make.Button("PayInsuranceButton", popup, () => payment.PaymentThroughInsurance());
        payment.unlimitedWalletButton = Make.Button("PayWalletButton", popup, () => payment.PaymentThroughOneDayWallet());
        Make.Button("PaymentCloseButton", popup, () => payment.CloseDailaouge());
        // The order is cash, card, insurance, wallet, so each index holds the same button as the
        // matching ModeofPayment field.
        ui.ButtonPaymentType = new GameObject[]
        {
            payment.payButton.gameObject, payment.cardPaymentButton.gameObject,
            payment.insuranceButton.gameObject, payment.unlimitedWalletButton.gameObject
        };

        // Created active: its Awake records the instance and hides it.
        NotEnoughMoneyScript money = Make.Add<NotEnoughMoneyScript>("NotEnoughMoneyPanel", ui.transform);
        money.gameObject.AddComponent<Image>();
        Make.Text("NotEnoughMoneyText", money.transform, "Not enough money");
        // WatchAd goes through AdsManager, and once the ad finishes, AdsCallBack closes this
        // panel.
        Make.Button("WatchAdButton", money.transform, () => money.WatchAd());
        Make.Button("NotEnoughMoneyCloseButton", money.transform, () => money.ClosePanel());
        // The payment panel keeps this object directly, in addition to the static instance that
        // Awake records.
        payment.nemScript = money;
    }

    // The HUD pause button and the pause popup (PauseManager) with resume, settings, home and more.
    static void Pause(GameUIController ui)
    {
        ui.pauseButtonPopup = Popup("PausePopup", ui.transform);
        Transform popup = ui.pauseButtonPopup.transform;
        PauseManager pause = popup.gameObject.AddComponent<PauseManager>();
        // PauseButton is parented to the HUD root, not the popup, so it stays clickable while the
        // popup is hidden. The controller's handler runs before PauseManager's.
        Make.Button("PauseButton", ui.transform, () =>
        {
            ui.PauseButtonPopup();
            pause.PauseButtonClick();
        });
        Make.Button("ResumeButton", popup, () =>
        {
            ui.ResumeButtonPopup();
            pause.ResumeButtonClick();
        });
        Make.Button("SettingsButton", popup, () => ui.SettingPopup());
        Make.Button("HomeButton", popup, () => ui.GoToHome());
        Make.Button("ShareEarningsButton", popup, () => ui.PotToFacebook());
        Make.Button("AchievementsButton", popup, () => ui.ShowAchievementUIs());
        Make.Button("LeaderboardButton", popup, () => ui.ShowLeaderBoard());
    }

    static void Settings(GameUIController ui)
    {
        ui.settingPanelPopup = Popup("SettingPanelPopup", ui.transform);
        Transform popup = ui.settingPanelPopup.transform;
        SettingPanelPopUp settings = popup.gameObject.AddComponent<SettingPanelPopUp>();
        settings.screenTouch_Toggle = Make.Toggle("TouchControlToggle", popup);
        settings.acceleration_Toggle = Make.Toggle("AccelerometerToggle", popup);
        // Only switching a toggle on calls its handler; switching it off does nothing here.
        settings.screenTouch_Toggle.onValueChanged.AddListener(on =>
        {
            if (on)
            {
                settings.ScreenTouchClicked();
            }
        });
        settings.acceleration_Toggle.onValueChanged.AddListener(on =>
        {
            if (on)
            {
                settings.AccelerationTouchClicked();
            }
        });
        Make.Button("SettingCloseButton", popup, () => ui.CloseSettingPanel());
    }

    // The repair shop's upgrade (garage) panel, GrageManager's payment options and the store.
    static void Garage(GameUIController ui)
    {
        // GrageManager is an active child of the controller, while its panels are separate
        // inactive popups.
        GrageManager garage = Make.Add<GrageManager>("GrageManager", ui.transform);
        ui.upgradePanelPopup = Popup("GaragePanelPopup", ui.transform);
        garage.GaragePanelPopup = ui.upgradePanelPopup;
        Transform panel = ui.upgradePanelPopup.transform;
        Make.Text("GarageText", panel, "Upgrade your taxi");
        Make.Button("GaragePayButton", panel, () => garage.PayButtonGrage());
        // Closing the garage hides it and reopens the repair shop popup, which is where
        // UpgradeButton led from.
        Make.Button("GarageCloseButton", panel, () =>
        {
            panel.gameObject.SetActive(false);
            ui.ShowAutoRepairPopup();
        });

        garage.ModeofPaymentPanel = Popup("GaragePaymentPanel", ui.transform);
        Transform options = garage.ModeofPaymentPanel.transform;
        // Index 0 is the low-balance note and index 1 is the pay option. The pay option, like the
        // close button below, goes back to the garage panel through Back.
        garage.buttonActiveandDeactive = new GameObject[]
        {
            Make.Text("GarageLowBalanceOption", options, "Not enough money: get cash in the store").gameObject,
            Make.Button("GaragePayOption", options, () => Back(options, panel)).gameObject
        };
        Make.Button("GarageStoreButton", options, () => garage.ButtonStoreClcik());
        Make.Button("GaragePaymentCloseButton", options, () => Back(options, panel));

        // Store is given the garage panel so that its close button can return there.
        garage.StorePanelPopup = Store(ui.transform, panel);
    }

    static void Back(Transform from, Transform to)
    {
        // The from panel is hidden first and the to panel shown second, and both are plain
        // activation changes.
        from.gameObject.SetActive(false);
        to.gameObject.SetActive(true);
    }

    static GameObject Store(Transform parent, Transform garagePanel)
    {
        GameObject popup = Popup("StorePanelPopup", parent);
        Transform panel = popup.transform;
        StoreScreenScript store = popup.AddComponent<StoreScreenScript>();
        store.balanceAmt = Make.Text("StoreBalanceText", panel);
        store.cashTruck = Make.Button("CashTruckButton", panel, () => store.CashTruckClick()).gameObject;
        store.treasureBox = Make.Button("TreasureBoxButton", panel, () => store.TreasureBoxClick()).gameObject;
        store.pigiBank = Make.Button("PiggyBankButton", panel, () => store.PigyBankClick()).gameObject;
        store.creditCard = Make.Button("CreditCardButton", panel, () => store.CreditCardClick()).gameObject;
        store.oneDayUWallet = Make.Button("OneDayWalletButton", panel, () => store.OneDayWalletClicked()).gameObject;
        store.insurance = Make.Button("InsuranceButton", panel, () => store.InsuranceClicked()).gameObject;
        store.upgradeLimit = Make.Button("UpgradeCardLimitButton", panel, () => store.UpgradeCCardLimitClicked()).gameObject;
        // Closing runs the store's own CloseButton first and then returns to the garage panel.
        Make.Button("StoreCloseButton", panel, () =>
        {
            store.CloseButton();
            Back(panel, garagePanel);
        });

        // The description panel is a child of the store popup, so hiding the store hides it too.
        store.descriptionPanel = Popup("StoreDescriptionPanel", panel);
        Transform description = store.descriptionPanel.transform;
        store.headingText = Make.Text("StoreHeadingText", description);
        store.msgText = Make.Text("StoreMessageText", description);
        store.buyButton = Make.Button("StoreBuyButton", description, () => store.BuyButton());
        // Close and cancel both only hide the description panel and leave the store open.
        store.closeButton = Make.Button("StoreDescriptionCloseButton", description, () => description.gameObject.SetActive(false));
        store.cancelButton = Make.Button("StoreCancelButton", description, () => description.gameObject.SetActive(false));
        return popup;
    }

    // Passengers at the roadside ahead: each a trigger box with its pedestrian and path parts.
    static void Passengers()
    {
        Transform crowd = Make.Add<PassengerController>("Passengers").transform;
        for (int i = 0; i < PassengerSpots.Length; i++)
        {
            string name = "Passenger" + (i + 1);
            GameObject man = Make.Obj(name, crowd);
            // With the 3-wide box below, a passenger at x = 2 covers x 0.5 to 3.5 and overlaps the
            // taxi's edge at x = 1 by 0.5, so driving along x = 0 enters the box. A passenger at x
            // = -2 overlaps by the same amount from the other side.
            man.transform.position = PassengerSpots[i];
            Make.Box(man, new Vector3(3f, 2f, 2f), true);
            man.AddComponent<Animator>();
            man.AddComponent<AIPath>();
            // Doubling the roadside x keeps the node on the passenger's side: (2, 0, 8) gives (4,
            // 0, 8), and (-2, 0, 14) gives (-4, 0, 14).
            Vector3 footpath = new Vector3(PassengerSpots[i].x * 2f, 0f, PassengerSpots[i].z);
            // The node is parented to the crowd, not to the passenger, so it does not move when
            // the passenger walks.
            man.AddComponent<PedestrianObject>().m_currentNode = Node(name + "Node", crowd, footpath);
            HumanScript human = man.AddComponent<HumanScript>();
            human.waitingForTaxiEffect = Make.Text(name + "WaitingEffect", man.transform, name + " is waiting for a taxi").gameObject;
        }
    }

    static PedestrianNode Node(string name, Transform parent, Vector3 position)
    {
        PedestrianNode node = Make.Add<PedestrianNode>(name, parent);
        // The world position is set after parenting, so the parent passed in never offsets the
        // node.
        node.transform.position = position;
        return node;
    }

    // Drop-off markers across the road ahead; DestinationController picks among them.
    static void Destinations()
    {
        DestinationController places = Make.Add<DestinationController>("Destinations");
        places.destination = new GameObject[DestinationZ.Length];
        for (int i = 0; i < DestinationZ.Length; i++)
        {
            string name = "Destination" + (i + 1);
            GameObject spot = Make.Obj(name, places.transform);
            spot.transform.position = new Vector3(0f, 0f, DestinationZ[i]);
            // The marker is 10 wide, spanning x -5 to 5, so a taxi on x = 0 passes fully inside
            // it, and it is only 2 deep along z.
            Make.Box(spot, new Vector3(10f, 4f, 2f), true);
            DestinationMarker marker = spot.AddComponent<DestinationMarker>();
            // The renderer is added and then disabled, and the map icon is deactivated, so the
            // marker starts with nothing showing.
            marker.meshrender = spot.AddComponent<MeshRenderer>();
            marker.meshrender.enabled = false;
            marker.mapItem = Make.Text(name + "MapIcon", spot.transform, name).gameObject;
            marker.mapItem.SetActive(false);
            // The drop points sit at x = -6 and 6, one unit past each side of the 10-wide box, at
            // the marker's own z.
            marker.dropPoint = new PedestrianNode[]
            {
                Node(name + "DropPointLeft", spot.transform, new Vector3(-6f, 0f, DestinationZ[i])),
                Node(name + "DropPointRight", spot.transform, new Vector3(6f, 0f, DestinationZ[i]))
            };
            places.destination[i] = spot;
        }
    }

    // The petrol pump and repair shop forecourts behind the taxi, reached in reverse, and the HUD
    // buttons they show.
    static void Stations(GameUIController ui)
    {
        PetrolPumpTrigger pump = Make.Add<PetrolPumpTrigger>("PetrolPump");
        // The 2-deep box spans z -15 to -13, so the taxi's rear at -1.5 has to back up 11.5 units
        // to enter it.
        pump.transform.position = new Vector3(0f, 0f, -14f);
        Make.Box(pump.gameObject, new Vector3(10f, 4f, 2f), true);
        pump.petrolpumpButton = Make.Button("PetrolPumpButton", ui.transform, () => ui.ShowPetrolPumpPopUp()).gameObject;
        pump.petrolpumpButton.SetActive(false);

        AutoRepairTrigger repair = Make.Add<AutoRepairTrigger>("AutoRepair");
        // This box spans z -31 to -29, beyond the pump, so reversing reaches the pump first.
        repair.transform.position = new Vector3(0f, 0f, -30f);
        Make.Box(repair.gameObject, new Vector3(10f, 4f, 2f), true);
        repair.autoRepairButton = Make.Button("AutoRepairButton", ui.transform, () => ui.ShowAutoRepairPopup()).gameObject;
        repair.autoRepairButton.SetActive(false);
    }

    // AICar grazes the lane ahead (the body hits, the detectors miss); the cop car stands in the
    // lane ahead; AICar2 stands in the lane behind, where the rear detector meets it.
    static void Traffic()
    {
        // With CarSize, AICar covers x 0.8 to 2.8 and overlaps the taxi's body by 0.2, while the
        // detector boxes reach only to x 0.5.
        Vehicle("AICar", "AICar", new Vector3(1.8f, 0f, 130f));
        // The cop car spans z 163 to 167, in the lane, short of Building1.
        Vehicle("CopCar", "AICop", new Vector3(0f, 0f, 165f));
        // AICar2 spans z -48 to -44, past the repair shop at -30.
        Vehicle("AICar2", "AICar", new Vector3(0f, 0f, -46f));
    }

    static void Vehicle(string name, string tag, Vector3 position)
    {
        GameObject car = Make.Obj(name);
        car.tag = tag;
        car.transform.position = position;
        Make.Box(car, CarSize, false);
        car.AddComponent<CarScript>();
    }

    // A dead end ahead and behind, the tow yards' buildings, and blocks along both sides of the road.
    static void Buildings()
    {
        Building("Building1", new Vector3(0f, 0f, 190f), new Vector3(14f, 10f, 4f));
        Building("Building2", new Vector3(0f, 0f, -62f), new Vector3(14f, 10f, 4f));
        Building("RepairShopBuilding", new Vector3(271.7479f, 0f, 22f), new Vector3(14f, 10f, 4f));
        Building("PetrolStationBuilding", new Vector3(-54.25f, 0f, 459.8f), new Vector3(14f, 10f, 4f));
        // n starts at 3 because Building1 and Building2 are already taken, so the loop names
        // Building3 to Building18.
        int n = 3;
        foreach (float z in SideBuildingZ)
        {
            // The left block spans x -17 to -7 and its zone x -18 to -6; the right side mirrors
            // this, so the road between x -6 and 6 stays clear of zones.
            Building("Building" + n++, new Vector3(-12f, 0f, z), new Vector3(10f, 10f, 10f));
            Building("Building" + n++, new Vector3(12f, 0f, z), new Vector3(10f, 10f, 10f));
        }
    }

    // A solid block and, around it, a trigger zone; the zone is tagged too, as the taxi's rays see
    // triggers.
    static void Building(string name, Vector3 position, Vector3 size)
    {
        GameObject block = Make.Obj(name);
        block.tag = "Building";
        block.transform.position = position;
        Make.Box(block, size, false);
        GameObject zone = Make.Obj(name + "Zone", block.transform);
        zone.tag = "Building";
        // The zone is one unit larger on each side in x and z but the same height, so a 14 by 10
        // by 4 block gets a 16 by 10 by 6 zone.
        Make.Box(zone, size + new Vector3(2f, 0f, 2f), true);
        zone.AddComponent<BuildingTriggerCollision>();
    }
}
