/*
 * Moves the player's taxi every frame from steering or tilt input and the forward and reverse gear
 * controls, stops it short of buildings found by raycasts, and keeps track of fuel, health, meter
 * distance and the fare for one ride at a time. A ride starts in DestinationToReach, which sets
 * the fare, the time limit and passengerTransform while the taxi is FreeToHire. OnFairAccepted
 * then needs that passenger: it puts the meter down and starts the navigator.
 * OnReachingDestination pays the fare and frees the taxi again. Collisions with cops or AI cars
 * can cut health, and the Pay methods add fuel or health, returning 0 when paid or a nonzero
 * amount still owed.
 */
using UnityEngine;

public class TaxiCarScript : CarScript
{
    public CarVisualUpgrade carVisualUpgrade;
	
	private const float MAX_SPEED = 120f;
    public ParticleSystem hitDamageEffect;
    public ParticleSystem hitCompleteEffect;
    /// <summary>
    /// Cop fines and completed drops are counted here, and each count goes back to zero when it
    /// reaches four while Game.removeAds is false.
    /// </summary>
    int counterForfine,counterforDrop;
    /// <summary>
    /// DestinationToReach sets this to false for each new ride; if it is still false when the drop
    /// completes, Game.BreakFreeHero goes up by one.
    /// </summary>
    public bool isBreakAppliedInCurrentPick_Drop = false;

    public GameObject[] carVisualUpgradeScripts;
    public float carHealth = 100;
    public float CarMaxHealth = 100;
    public float petrolTankLimit = 50;
    //Variables
    private float petrolInTank = 50;
    /// <summary>
    /// Fuel used per unit of distance moved: a full 50 reaches the cutoff of 1 after (50 - 1) /
    /// 0.025 = 1960 units.
    /// </summary>
    private float petrolConsumptionRatePerUnit = 0.025f;
    private int petrolCostPerUnit = 1;
    private int AutoRepairPerUnit = 2;
    /// <summary>
    /// Each counted hit removes this much, so a car at 100 health reaches 0 after ten hits.
    /// </summary>
    private float carDamageFactor = 10;
    private bool isTankFull = true, isCarHealthFull = false;
    /// <summary>
    /// CalculateFair sets this, late penalties lower it, and it is added to the balance and then
    /// zeroed on a successful drop.
    /// </summary>
    public int fairAmount;
    /// <summary>
    /// Seconds left before late penalties start; CalculateTime sets it and Update counts it down
    /// while the meter is down.
    /// </summary>
    public float timeToReach;

    /// <summary>
    /// After timeToReach runs out, each full 5 seconds of meter time takes latePenality (1) off the
    /// fare for as long as the fare is above 0.
    /// </summary>
    private float penalityTimeThreshold=5;
    private float penalityTimer = 0;
    private int latePenality=1;
    /// <summary>
    /// Signed: positive drives forward and negative reverses. The gear steps push it to about 12
    /// forward or about -12 backward.
    /// </summary>
    public float speed = 1f;
    private float rotation = 15f;
    public SteeringWheel steeringWheel;
    public ForwardAcclerateWheel forwardAcclerateWheel;
    public BackAcclerateWheel backAcclerateWheel;
    public CollisionDetector frontDetector,rearDetector;
    public Transform passengerTransform;
	/// <summary>
	/// Found among the children in Awake; it holds the current ride's destination and is used to
	/// check arrival.
	/// </summary>
	private LookAtDestination navigatorScript;

    public bool IsTankFull
    {
        get
        {
            if (petrolInTank == petrolTankLimit)
            {
                isTankFull = true;
            }
            else
            {
                isTankFull = false;
            }
            return isTankFull;
        }
    }

    public bool IsCarHealthFull
    {
        get
        {
            if (carHealth == CarMaxHealth)
            {
                isCarHealthFull = true;
            }
            else
            {
                isCarHealthFull = false;
            }
            return isCarHealthFull;
        }
    }

    public float PetrolInTank
    {
        get { return petrolInTank; }
        set { petrolInTank = value; }
    }

    public float PetrolTankLimit
    {
        get { return petrolTankLimit; }
    }

    public float CarHealth
    {
        get { return carHealth; }
    }
    /// <summary>
    /// Only FreeToHire lets DestinationToReach take a new offer; OnFairAccepted switches to Hired
    /// and a matched drop switches back.
    /// </summary>
    public TaxiState currentTaxiState =TaxiState.FreeToHire;
    private bool isEligibleToHitAgain = true;

	private void Awake()
	{
		navigatorScript = GetComponentInChildren<LookAtDestination> ();
	}

	/// <summary>
	/// Set in Start, so it is not set until this object's Start has run.
	/// </summary>
	public static TaxiCarScript instance;
    private Vector3 LastPosition;
    /// <summary>
    /// Distance driven with the meter down, counted forward and in reverse alike; OnFairAccepted
    /// sets it back to 0.
    /// </summary>
    public float metervalue = 0;
    internal bool isMeterDown=false;


	private void Start()
	{
        instance = this;
        LastPosition = transform.position;
        UpdateCarModel();
    }
    
    /// <summary>
    /// The first line hides whatever visual is assigned, so carVisualUpgrade must already point to
    /// an object. The new visual is the element of carVisualUpgradeScripts at the selected car's
    /// Model_id, so the array order has to match the model ids.
    /// </summary>
    public void UpdateCarModel()
    {
        carVisualUpgrade.gameObject.SetActive(false);
        Game.Logging("Model ID " + MyGarageManager.instance.CarSelectedToDrive.Model_id.ToString());
        carVisualUpgrade = carVisualUpgradeScripts[(int)MyGarageManager.instance.CarSelectedToDrive.Model_id].GetComponent<CarVisualUpgrade>();
        carVisualUpgrade.UpdateMyCarVisuals();
        carVisualUpgrade.gameObject.SetActive(true);
    }

    /// <summary>
    /// Draws the six sensing rays in the editor at length 3, while Update casts them at length 2.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        float rayLength = 3f;
        Vector3 offset = new Vector3(0, 0.5f, 0);
        Vector3 start = transform.position + offset;
        Gizmos.DrawRay(start, transform.forward*rayLength); //centralFront
        Gizmos.DrawRay(start+ transform.right * 0.5f, transform.forward * rayLength);//frontLeft
        Gizmos.DrawRay(start + transform.right * -0.5f, transform.forward * rayLength);//frontright

        Gizmos.color = Color.green;
        Gizmos.DrawRay(start, transform.forward *-1* rayLength);//centralRear
        Gizmos.DrawRay(start + transform.right * 0.5f, transform.forward * -1 * rayLength);//rearLeft
        Gizmos.DrawRay(start + transform.right * -0.5f, transform.forward * -1 * rayLength);//rearRight
    }

    /// <summary>
    /// Six rays (centre and 0.5 to each side, front and back) flag buildings within 2 units. When
    /// the game is not paused, driving stops at health or fuel of 1 or less, and while
    /// Game.isMoving is false the car applies gear motion, steering, coasting and the fare timer.
    /// </summary>
    private void Update()
	{
        bool hitFront = false;
        bool hitRear = false;

        float rayLength = 2f;

        RaycastHit hit;
        Vector3 offset = new Vector3(0, 0.5f, 0);
        Vector3 start = transform.position + offset;
        //for front
        if (Physics.Raycast(start, transform.forward, out hit, rayLength))
        {
            // Only colliders tagged Building block motion; a ray that hits anything else does not
            // set the flag.
            if (hit.collider.gameObject.tag.Equals("Building"))
            {
                hitFront = true;
            }
        }
        if (Physics.Raycast(start+transform.right*-0.5f, transform.forward, out hit, rayLength))
        {
            
            if (hit.collider.gameObject.tag.Equals("Building"))
            {
                hitFront = true;
            }
        }
        if (Physics.Raycast(start+transform.right*0.5f, transform.forward, out hit, rayLength))
        {

            if (hit.collider.gameObject.tag.Equals("Building"))
            {
                hitFront = true;
            }
        }
        //for rear
        if (Physics.Raycast(start, transform.forward*-1, out hit, rayLength))
        {
            if (hit.collider.gameObject.tag.Equals("Building"))
            {
                hitRear = true;
            }
        }
        if (Physics.Raycast(start+transform.right*-0.5f, transform.forward * -1, out hit, rayLength))
        {
            if (hit.collider.gameObject.tag.Equals("Building"))
            {
                hitRear = true;
            }
        }
        if (Physics.Raycast(start+transform.right*0.5f, transform.forward * -1, out hit, rayLength))
        {
            if (hit.collider.gameObject.tag.Equals("Building"))
            {
                hitRear = true;
            }
        }
        if (!Game.isGamePause)
        {
            float playerInput = 0;
            // Any control type other than these two leaves the input at 0, so the car does not
            // turn.
            if (Game.currentControlType == ControlType.Steering)
            {
                playerInput = steeringWheel.GetClampedValue();
            }else if (Game.currentControlType == ControlType.Accelerometer)
            {
                playerInput =  Input.acceleration.x;
            }
            Vector3 movement = Vector3.zero;

            // Returning here skips all movement and also the fare countdown below, so a broken car
            // or an empty tank freezes the meter too.
            if (carHealth <= 1)
                {
                    carHealth = 0;
                    return;
                }
            if (petrolInTank <= 1)
                {
                    petrolInTank = 0;
                    return;
                }
			// A cop collision sets Game.isMoving to true, which stops all driving and the fare
			// timer until other code clears it.
			if (!Game.isMoving) {
				// Reversing is gated by frontDetector and the rear rays, while forward driving is
				// gated by rearDetector and the front rays.
				if (backAcclerateWheel.GetBackGearStatus () && frontDetector.IsEligibleToMove() && !hitRear) {
					// While still rolling forward, both steps run, so the car slows by 4 per
					// second. From speed 6 at 60 fps (about 0.067 per frame) it reaches 0 in about
					// 1.5 s, then speeds up backward at 2 per second.
					if (speed > 0)
						speed -= Time.deltaTime * 2;
					if (speed	> -12)
						speed -= Time.deltaTime * 2;

                    // Translate works in local space, so Vector3.forward is the car's own facing
                    // and a negative speed moves it backward.
                    movement = Vector3.forward * speed * Time.deltaTime;

                    transform.Translate(movement);
                    if (isMeterDown)
                    {
                        metervalue += Mathf.Abs(movement.z);
                    }
                    Game.TotalDistanceTravel += Mathf.Abs(movement.z);
                    ConsumePetrol(Mathf.Abs(movement.z));
				}

                if (forwardAcclerateWheel.GetForwardGearStatus() && rearDetector.IsEligibleToMove() && !hitFront)
                {
                    // Going forward ends any reverse speed at once, then speed rises by 2 per
                    // second, so 0 to 12 takes about 6 s.
                    if (speed < 0) {
						speed = 0;
					}
					if (speed < 12)
						speed += Time.deltaTime * 2;

                    movement = Vector3.forward * speed * Time.deltaTime;

                    transform.Translate(movement);
					if (isMeterDown) {
						metervalue += Mathf.Abs (movement.z);
					}
					Game.TotalDistanceTravel += Mathf.Abs (movement.z);
					ConsumePetrol(Mathf.Abs(movement.z));
                }
                // Degrees per frame, scaled by speed: input 1 at speed 12 turns 6 degrees each
                // frame. A stopped car cannot turn, and reversing flips the direction of the turn.
                float rotationValue = playerInput * (speed / 2);
				transform.Rotate(0, rotationValue, 0);

                // Coasting with neither gear held: speed moves toward 0 by 4 per second and snaps
                // to 0 within 0.2. This movement burns fuel but adds nothing to the meter or to
                // the total distance.
                if (speed > 0 && !backAcclerateWheel.GetBackGearStatus() && !forwardAcclerateWheel.GetForwardGearStatus())
                {
                    speed -= Time.deltaTime * 4;
                    if (speed < 0.2)
                    {
                        speed = 0;
                    }
					movement = Vector3.forward * speed * Time.deltaTime;
                    transform.Translate(movement);
                    ConsumePetrol(Mathf.Abs(movement.z));
                }
                else if (speed<0 && !backAcclerateWheel.GetBackGearStatus() && !forwardAcclerateWheel.GetForwardGearStatus())
                {
                    speed += Time.deltaTime * 4;
                    if (speed > -0.2)
                    {
                        speed = 0;
                    }
					movement = Vector3.forward * speed * Time.deltaTime;
                    transform.Translate(movement);
                    ConsumePetrol(Mathf.Abs(movement.z));
                }

                // Example: a fare of 20 arriving 30 s after timeToReach hits zero loses six
                // penalties and pays 14. The balloon shows each deduction.
                if (isMeterDown)
                {
                    
                        if(timeToReach > 0)
                        {
                            penalityTimer = 0;
                            timeToReach -= Time.deltaTime;
                        }
                        else if(fairAmount > 0)
                        {
                            penalityTimer += Time.deltaTime;
                            if (penalityTimer >= penalityTimeThreshold)
                            {
                            fairAmount -= latePenality;
                                GameUIController.instance.FlowBonusBalloon(latePenality, 0);
                                penalityTimer = 0;
                            }
                                                
                        }
                        

                }
            }

            
		}
    }
   
    /// <summary>
    /// Once the tank drops to 1 or less it is set to 0 and the tow popup shows. Update then returns
    /// before moving, so this popup appears once until fuel is added.
    /// </summary>
    private void ConsumePetrol(float distance)
    {
        petrolInTank -= petrolConsumptionRatePerUnit * distance;

        if(petrolInTank <= 1)
        {
            petrolInTank = 0;
            GameUIController.instance.ShowTowTruckPopUp();
        }
    }

    /// <summary>
    /// Fair per unit times the truncated distance: Fair 5 over 37.8 gives 5 * 37 = 185, and any
    /// distance under 1 gives a fare of 0.
    /// </summary>
    private void CalculateFair(float distance)
    {
        fairAmount = MyGarageManager.instance.CarSelectedToDrive.Fair * ((int)distance); 
    }

    /// <summary>
    /// Equivalent to distance * 5 / Acceleration_limit: with a limit of 50 the divisor is 50 / 10 /
    /// 0.5 = 10, so a distance of 200 allows 20 seconds.
    /// </summary>
    private void CalculateTime(float distance)
    {
        timeToReach = distance / (MyGarageManager.instance.CarSelectedToDrive.Accelerations.Acceleration_limit/10/0.5f);
    }

    /// <summary>
    /// Ignored unless the taxi is FreeToHire. The state does not change here, so calling it again
    /// before acceptance replaces the fare, time and passenger of the current offer.
    /// </summary>
    internal void DestinationToReach(Transform destinationtoreach, Transform passenger,float distance)
    {
        if(currentTaxiState == TaxiState.FreeToHire)
        {
            Game.Logging("Destination Set and distance is " + distance);
            GameUIController.instance.messageBox.text = "Thanks!";
            isBreakAppliedInCurrentPick_Drop = false;
            CalculateFair(distance);
            CalculateTime(distance);
            passengerTransform = passenger;
            GameUIController.instance.pickupPanelFairAmountText.text = "Earned $" + fairAmount;
            GameUIController.instance.FareAmount.text = "Fare $" + fairAmount;
            GameUIController.instance.MessageTextPickup.text = string.Empty + destinationtoreach.GetComponent<DestinationMarker>().name;
        }
    }

    /// <summary>
    /// Needs passengerTransform from DestinationToReach; the passenger's HumanScript handles the
    /// acceptance.
    /// </summary>
    public void AcceptFair()
    {
        passengerTransform.GetComponent<HumanScript>().FairAccepted();
    }

    /// <summary>
    /// Clears the passenger and closes the popup; the taxi stays FreeToHire for the next offer.
    /// </summary>
    public void RejectFair()
    {
        passengerTransform.GetComponent<HumanScript>().FairRejected();
        passengerTransform = null;
        GameUIController.instance.PickupPopupDisable();
    }
    /// <summary>
    /// Uses the passengerTransform stored by DestinationToReach, hiding it for the ride and
    /// pointing the navigator at the destination.
    /// </summary>
    internal void OnFairAccepted(Transform destinationtoreach)
    {
        metervalue = 0;
        isMeterDown = true;
        currentTaxiState = TaxiState.Hired;
        passengerTransform.gameObject.SetActive(false);
        destinationtoreach.GetComponent<DestinationMarker>().EnableVisual();
		navigatorScript.SetDesitnation (destinationtoreach);
        GameUIController.instance.PickupPopupDisable();
    }

	/// <summary>
	/// A drop counts only if the navigator has a destination and the touched marker's name contains
	/// that destination's name. The fare left after penalties goes to the balance and the
	/// pedestrian is put back in the world.
	/// </summary>
	internal void OnReachingDestination(Transform destinationMarker,PedestrianNode newCurrentNode)
	{
        if(navigatorScript.destinationTransform)
        {
            Game.Logging("other name on Collision "+ destinationMarker.gameObject.name);
            if (destinationMarker.name.Contains(navigatorScript.destinationTransform.name))
            {
                isMeterDown = false;
                currentTaxiState = TaxiState.FreeToHire;
                if (!isBreakAppliedInCurrentPick_Drop)
                    Game.BreakFreeHero++;
                GameUIController.instance.ReachDestionationPopup();
                navigatorScript.StopNavigator();
                navigatorScript.destinationTransform = null;
                passengerTransform.gameObject.SetActive(true);
                passengerTransform.parent = null;
                // If no node is passed, the pedestrian keeps whatever m_currentNode it had.
                if (newCurrentNode)
                {
                    passengerTransform.GetComponent<PedestrianObject>().m_currentNode = newCurrentNode;
                }
                destinationMarker.GetComponent<DestinationMarker>().EnableVisual();
                UserDetails.instance.Balance += fairAmount;
                if (GameServiceManager.instance.isSignedIn())
                {
                    GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
                    GameServiceManager.instance.UpdateEvent("YOUR_DROP_EVENT_ID");
                }

                UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
                Game.PickAndDrops++;
                fairAmount = 0;
                counterforDrop++;
                if (counterforDrop == 4 && !Game.removeAds)
                {
                    counterforDrop = 0;
                }
            }
       

    
        }
        // Runs whether or not a drop matched: with the tow van popup open, the navigation is
        // cleared and the passenger is released where the taxi is.
        if (GameUIController.instance.towVanPopup.activeSelf)
        {
            navigatorScript.StopNavigator();
            navigatorScript.destinationTransform = null;
            passengerTransform.gameObject.SetActive(true);
            passengerTransform.parent = null;
        }
    }
    /// <summary>
    /// Cancelling first means a second hit within 5 s restarts the timer, so the earlier timer
    /// cannot hide the effect early.
    /// </summary>
    private void EnableHitDamageParticleEffect()
    {
        CancelInvoke("DisableHitDamageParticleEffect");
        hitDamageEffect.gameObject.SetActive(true);
        Invoke("DisableHitDamageParticleEffect", 5f);
    }
    private void EnableCompleteDamageParticleEffect()
    {
        hitCompleteEffect.gameObject.SetActive(true);
    }

    private void DisableHitDamageParticleEffect()
    {
        hitDamageEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Tags are matched with Contains, so any tag with AICop, AICar or Building in it takes that
    /// branch. A cop hit counts only while Game.isMoving is false, and setting it to true stops
    /// both driving and further cop handling.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        Game.Logging("hello "+other.gameObject.name);
        
        
        if (other.gameObject.tag.Contains("AICop") && !Game.isMoving)//Check Cop
        {
            Game.Logging("Hit Cop");
            if (isEligibleToHitAgain)
            {
                Game.isMoving = true;
                EnableHitDamageParticleEffect();
                GameUIController.instance.ShowCopFinePopUp();
                UpdateHealthAfterDamage();
                counterForfine++;
                if (counterForfine == 4 && !Game.removeAds)
                {
                    counterForfine = 0;
                }
            }
            if (currentTaxiState == TaxiState.FreeToHire)
                GameUIController.instance.messageBox.text = "Don't show your face again, You rookie!";
        }
        else if (other.gameObject.tag.Contains("AICar"))//AICar
        {
            if (isEligibleToHitAgain)
            {
                EnableHitDamageParticleEffect();
                UpdateHealthAfterDamage();
            }
            if (currentTaxiState == TaxiState.FreeToHire)
                GameUIController.instance.messageBox.text = "Don't show your face again, You rookie!";
            Game.Logging("Hit Car");
            
        }
        else if (other.gameObject.tag.Contains("Building"))//Building
        {
            // Only forward speed is cleared; a car reversing into a building keeps its negative
            // speed.
            if (speed > 0)
            {
                speed = 0;
            }
            Game.Logging("Hitting bulding");
        }
    }

    /// <summary>
    /// Returns 0 after paying, otherwise the shortfall with the balance untouched: a fine of 50 on
    /// a balance of 30 returns 20.
    /// </summary>
    internal int PayFineToCopCash()
    {
        if (Game.copFineAmount <= UserDetails.instance.Balance)
        {
            UserDetails.instance.Balance -= Game.copFineAmount;
            GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            GameServiceManager.instance.UpdateEvent("YOUR_COP_FINE_EVENT_ID");
            return 0;
        }
        else
        {
            return Game.copFineAmount - UserDetails.instance.Balance;
        }
    }
    /// <summary>
    /// When the card cannot cover the fine, the whole fine is returned rather than the difference;
    /// the fine event is sent only when SwipeCard returns true.
    /// </summary>
    internal int PayFineToCopCCard()
    {
        if (Game.copFineAmount <= UserDetails.instance.CardDetails.Card_available_balance)
        {

            if (UserDetails.instance.CardDetails.SwipeCard(Game.copFineAmount) == true)
            {
                GameServiceManager.instance.UpdateEvent("YOUR_COP_FINE_EVENT_ID");
            }
            return 0;
        }
        else
        {
            return Game.copFineAmount;
        }
    }

    /// <summary>
    /// The complete-damage effect needs exactly 0. From 100 in steps of 10 that happens, but from
    /// 95 the steps end at -5, which is then set to 0 without that effect.
    /// </summary>
    public void UpdateHealthAfterDamage()
    {
        carHealth -= carDamageFactor;
        Game.Logging("carhealth" + carHealth);
        if (carHealth == 0)
        {
            EnableCompleteDamageParticleEffect();
        }
            
        if (carHealth <= 1)
        {
            carHealth = 0;
            GameUIController.instance.ShowTowTruckPopUp();
        }
    }

    /// <summary>
    /// Costs unit * 1 from the balance and adds unit to the tank without checking petrolTankLimit.
    /// Balance 30 with unit 40 returns 10 and changes nothing.
    /// </summary>
    internal int PayForPetrol(int unit)
    {
        int amount = unit * petrolCostPerUnit;
        if (amount <= UserDetails.instance.Balance)
        {
            UserDetails.instance.Balance -= amount;
            if (GameServiceManager.instance.isSignedIn())
            {
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            }
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            petrolInTank += unit;
            return 0;
        }
        else
        {
            return amount - UserDetails.instance.Balance;
        }
    }


    /// <summary>
    /// Returns the whole cost, not the difference, when the card balance is too low.
    /// </summary>
    internal int PayForPetrolThroughCCard(int unit)
    {
        int amount = unit * petrolCostPerUnit;
        if (amount <= UserDetails.instance.CardDetails.Card_available_balance)
        {
            UserDetails.instance.CardDetails.SwipeCard(amount);
            petrolInTank += unit;
            return 0;

        }
        else
        {
            return amount;
        }
    }

    /// <summary>
    /// Adds fuel without charging anything.
    /// </summary>
    internal int PayForPetrolThroughOneDayWallet(int unit)
    {
            petrolInTank += unit;
            return 0;
    }

    /// <summary>
    /// Repair costs 2 per point: unit 20 takes 40 from the balance and adds 20 health, with no
    /// check against CarMaxHealth.
    /// </summary>
    internal int PayToAutoRepair(int unit)
    {
        int amount = unit * AutoRepairPerUnit;
        if (amount <= UserDetails.instance.Balance)
        {
            UserDetails.instance.Balance -= amount;
            if (GameServiceManager.instance.isSignedIn())
            {
                GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            }
            UserDetails.instance.UpdateBalanceOnServer(UserDetails.instance.Balance);
            carHealth += unit;
            Game.Logging("carHealth" + carHealth);

            return 0;
        }
        else
        {
            return amount - UserDetails.instance.Balance;
        }

    }

    /// <summary>
    /// Returns the whole cost when the card balance is too low; on success health goes up by unit.
    /// </summary>
    internal int PayToAutoRepairThroughCCard(int unit)
    {
        int amount = unit * AutoRepairPerUnit;
        if (amount <= UserDetails.instance.CardDetails.Card_available_balance)
        {
            UserDetails.instance.CardDetails.SwipeCard(amount);
            GameServiceManager.instance.SubmitScoreByLeaderBoardID("YOUR_BALANCE_LEADERBOARD_ID", UserDetails.instance.Balance);
            carHealth += unit;
            return 0;
        }
        else
        {
            return amount;
        }
    }

    /// <summary>
    /// Adds health without charging anything.
    /// </summary>
    internal int PayToAutoRepairThroughInsurance(int unit) 
    {
            carHealth += unit;
            return 0;
    }

    /// <summary>
    /// Adds health without charging anything.
    /// </summary>
    internal int PayToAutoRepairThroughOneDayWallet(int unit)
    {
        carHealth += unit;
        return 0;
    }
}
