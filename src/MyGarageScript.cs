/*
 * Shows the cars of MyGarageManager one at a time and offers the actions each car's state allows.
 * Every enable subscribes to invitation results and rebuilds the view from the shared list at the
 * first car; OnDisable drops the subscription. UpdateDetails hides all action controls, then shows
 * them according to whether the user owns the car and who drives it. Collecting rent, taking keys
 * and returning a car change the balance or the selection and report it through MyGarageManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyGarageScript : GarageManager
{

    public Image photo;
    public Text nameText;
    public Button inviteFBFriendsButton;
    public Button returnCarButton;
    public Button takeBackCarButton;
    public Button collectMoneyButton;
    public InputField rentAmtSetInput;
    public Button onRentButton;
    public Text profitAmount;
    public Text cardID;

    public static MyGarageScript instance;
    public GameObject setamtDetails;
    public GameObject sucessfullMsg;
    public Text msgBox;
    public GameObject closeButton;
    public Text balanceAmt;
    public void Start()
    {
        // Set in Start rather than Awake, so instance stays null until the panel's first Start.
        instance = this;
    }

    void OnEnable()
    {
        // Pairing this with the removal in OnDisable keeps results reaching only an active panel
        // and stops handlers from stacking on repeated enables.
        FBInvitationOnCar.responseDelegate += OnSuccessfullSubmition;
        InitGarage(MyGarageManager.instance.CarsInGarage);
    }
    void OnDisable()
    {
        FBInvitationOnCar.responseDelegate -= OnSuccessfullSubmition;
    }
    public override void InitGarage(System.Collections.Generic.List<CarInfoScript> carDetails)
    {
        base.InitGarage(carDetails);
        // After the base setup, the view always starts at the first car.
        UpdateDetails(0);
    }

    public override void UpdateDetails(int i)
    {
        base.UpdateDetails(i);
        // Every control is reset first, so each branch below turns on only what its state needs.
        photo.gameObject.SetActive(false);
        nameText.text = string.Empty;
        returnCarButton.gameObject.SetActive(false);
        takeBackCarButton.gameObject.SetActive(false);
        onRentButton.gameObject.SetActive(false);
        inviteFBFriendsButton.gameObject.SetActive(false);
        collectMoneyButton.gameObject.SetActive(false);
        cardID.text = "Car ID: " + carsInGarage[i].Car_id;
        if (carsInGarage[i].Owner_id == UserDetails.instance.User_id)
        {
            // The car is indeed mine
            if (carsInGarage[i].Driver_id == carsInGarage[i].Owner_id)
            {
                // the car is in my garage not on rent to anybody
                takeKeysButton.gameObject.SetActive(true);
                // The keys are shown but disabled because the user already drives this car.
                takeKeysButton.interactable = false;
                
                photo.gameObject.SetActive(true);
                photo.sprite = FBData.instance.GetPhoto(UserDetails.instance.User_id);
                nameText.text = "Driving By: You";
                rent_Amt_Text.text = string.Empty;
            }
            else if (carsInGarage[i].Driver_id != carsInGarage[i].Owner_id)
            {


                // A non-empty driver other than the owner means a friend is renting it. Collecting
                // is enabled only after the server has reported rent available for this car; with
                // no driver, invitations and taking the keys are offered instead.
                if (carsInGarage[i].Driver_id != string.Empty)
                {
                    if (FBData.instance.GetPhoto(carsInGarage[i].Driver_id) != null)
                    {
                        photo.gameObject.SetActive(true);
                        photo.sprite = FBData.instance.GetPhoto(carsInGarage[i].Driver_id);
                    }
                    if (FBData.instance.GetName(carsInGarage[i].Driver_id) != null)
                    {
                        nameText.text = "Rented By: " + FBData.instance.GetName(carsInGarage[i].Driver_id);
                    }
                    rent_Amt_Text.text = "Daily Rent:" + carsInGarage[i].Rent_amt.ToString();
                    collectMoneyButton.gameObject.SetActive(true);
                    if (carsInGarage[i].IsRentAvailable)
                    {
                        collectMoneyButton.interactable = true;
                    }
                    else
                    {
                        collectMoneyButton.interactable = false;
                    }
                    onRentButton.gameObject.SetActive(true);
                }
                else
                {
                    photo.gameObject.SetActive(true);
                    photo.sprite = FBData.instance.GetPhoto(UserDetails.instance.User_id);
                    nameText.text = "Owner: You";
                    inviteFBFriendsButton.gameObject.SetActive(true);
                    takeKeysButton.gameObject.SetActive(true);
                    takeKeysButton.interactable = true;
                }
            }
        }
        else
        {
            // The caris indeed rented NOT owned by me
            if (FBData.instance.GetPhoto(carsInGarage[i].Owner_id) != null)
            {
                photo.gameObject.SetActive(true);
                photo.sprite = FBData.instance.GetPhoto(carsInGarage[i].Owner_id);
            }
            if (FBData.instance.GetName(carsInGarage[i].Owner_id) != null)
            {
                nameText.text = "Owner: " + FBData.instance.GetName(carsInGarage[i].Owner_id);
            }
            // Returning is offered only with more than one car, so ReturnCar always leaves a car
            // at index 0 to switch to.
            if (carsInGarage.Count > 1)
            {
                returnCarButton.gameObject.SetActive(true);
            }
            Game.Logging("selected to drive = " + carsInGarage[i].SelectedToDrive);
            // A rented car being driven shows disabled keys; otherwise the keys stay hidden.
            if (carsInGarage[i].SelectedToDrive)
            {
                takeKeysButton.gameObject.SetActive(true);
                takeKeysButton.interactable = false;
            }
        }
    }

    public void Submit()
    {
        // The rent field must hold an integer, because int.Parse throws on anything else.
        FBInvitationOnCar.instance.SendInvitation(carsInGarage[currentIndex], int.Parse(rentAmtSetInput.text));
    }

    /// <summary>
    /// Status codes: 0 shows an enabled close button and 1 shows a disabled one. Both 2 and -1 hide
    /// it. Any other value leaves it hidden and keeps the old message text.
    /// </summary>
    public void OnSuccessfullSubmition(int i,string msg)
    {
        if (setamtDetails.activeSelf)
        {
            setamtDetails.SetActive(false);
        }
        sucessfullMsg.SetActive(true);
        closeButton.gameObject.SetActive(false);
        if (i == 0)
        {
            closeButton.gameObject.SetActive(true);
            msgBox.text = msg;
        }
        else if (i == 1)
        {
            msgBox.text = msg;
            closeButton.gameObject.SetActive(true);
            closeButton.GetComponent<Button>().interactable = false;
        }
        else if (i == 2)
        {
            msgBox.text = msg;
            closeButton.gameObject.SetActive(false);
            closeButton.GetComponent<Button>().interactable = true;
        }
        else if (i == -1)
        {
            msgBox.text = msg;
            closeButton.gameObject.SetActive(false);
            closeButton.GetComponent<Button>().interactable = true;
        }
    }

    public void CollectMoney()
    {
        // Disabled at once, and IsRentAvailable is cleared below, so a second tap or a rebuild
        // cannot collect twice before the next availability check.
        collectMoneyButton.interactable = false;
        // Balance 500 with rent 100 becomes 600. That figure then goes to the leaderboard and the
        // server, followed by a CARS_ON_RENT update with request id 2.
        UserDetails.instance.Balance += carsInGarage[currentIndex].Rent_amt;
        if(GameServiceManager.instance.isSignedIn())
        {
            GameServiceManager.instance.SubmitScoreByLeaderBoardID("LEADERBOARD_ID", UserDetails.instance.Balance);
        }
        UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
        MyGarageManager.instance.UpdateCARS_ON_RENT(carsInGarage[currentIndex].Car_id, 0, 0, 2);
        carsInGarage[currentIndex].IsRentAvailable = false;
        collectMoneyButton.interactable = false;
    }

    public override void NextButtonClicked()
    {
        base.NextButtonClicked();
    }
    public override void PreviousButtonClicked()
    {
        base.PreviousButtonClicked();
    }
    public override void TakeKeys()
    {
        // The current car becomes the one driven, and the taxi model is refreshed when a
        // TaxiCarScript exists.
        base.TakeKeys();
        takeKeysButton.interactable = false;
        inviteFBFriendsButton.gameObject.SetActive(false);
        Game.Logging("MyGarage Script " + currentIndex);
        Game.Logging("MyGarage Script carsInGarage count " + carsInGarage.Count);
        Game.Logging("MyGarage Script carsInGarage ID " + carsInGarage[currentIndex].Car_id);
        MyGarageManager.instance.UpdateSelectCarToDrive(carsInGarage[currentIndex]);
        if (TaxiCarScript.instance != null)
        {
            TaxiCarScript.instance.UpdateCarModel();
        }
    }

    public void Close()
    {
        Game.isGamePause = false;
        // The time scale is restored only when the game was frozen at 0.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Gives a car rented from a friend back: it leaves my garage, has no driver and is
    /// available for rent again. If I was driving it, the first car left becomes the one to drive.
    /// </summary>
    public void ReturnCar()
    {
        CarInfoScript car = carsInGarage[currentIndex];
        // Removing the car first keeps carsInGarage[0] from being the returned car when a
        // replacement must be selected.
        carsInGarage.Remove(car);
        if (car.SelectedToDrive)
        {
            MyGarageManager.instance.UpdateSelectCarToDrive(carsInGarage[0]);
        }
        // Clearing carOnRentInfo stops MyGarageManager.Update from charging rent for a car no
        // longer held.
        if (MyGarageManager.instance.carOnRentInfo == car)
        {
            MyGarageManager.instance.carOnRentInfo = null;
        }
        car.SelectedToDrive = false;
        car.UpdateDriver(string.Empty);
        // Marks the car available again and keeps its rent amount on the server.
        MyGarageManager.instance.UpdateCARS_ON_RENT(car.Car_id, 1, car.Rent_amt, 0);
        MyGarageManager.instance.UpdateCarOnServer(car, "RENTED_CAR_SPECIFICATION_SET");
        // Redraws the garage from the first car, since currentIndex may now point past the end.
        InitGarage(carsInGarage);
    }
    public void TakeBackCar()
    {

    }
    void Update()
    {
        // The balance label is refreshed every frame, so changes from rent or purchases show at
        // once.
        if(balanceAmt != null && UserDetails.instance != null)
        {
            balanceAmt.text = UserDetails.instance.Balance.ToString();
        }
    }

}
