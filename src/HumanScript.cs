/*
 * Runs a pedestrian who may hail the player's taxi, as a small state machine over PassengerState
 * driven by timers and trigger colliders. A repeating timer moves a walking pedestrian to
 * WAITTING, picks a destination and asks the pathfinder for a path. The path callback stores the
 * trip length and shows the waiting effect with a 50-second give-up timer. Touching the taxi while
 * waiting, while it is free to hire, starts negotiation; FairAccepted then boards the pedestrian
 * and FairRejected sends them back to walking. Leaving the taxi while aboard sets them walking to
 * the footpath.
 */
using UnityEngine;
using Pathfinding;
public enum PassengerState {WALKINGONFOOTPATH,WAITTING,NEGOTIATING,ABOARD,WALKINGTOFOOTPATH,IDLE}
public class HumanScript : MonoBehaviour
{
    public GameObject waitingForTaxiEffect;
    Animator myAnimator;
    /// <summary>
    /// This is static, so every pedestrian shares one lookup of the object named MyTaxi, done by
    /// the first Start that finds it null.
    /// </summary>
    static GameObject myTaxi;
    public Transform destination;
    public PassengerState currentPassengerState; 
    AIPath aiPath;
    float fairAmount;
    float distanceToBeTraveled;
    PedestrianObject pObject;
    Transform parentTransform;
    void Awake()
    {
        this.pObject = GetComponent<PedestrianObject>();
        this.waitingForTaxiEffect.SetActive(false);
        this.aiPath = GetComponent<AIPath>();
    }
	// Use this for initialization
	void Start ()
    {
        if (myTaxi == null)
        {
            myTaxi = GameObject.Find("MyTaxi");
        }
        this.myAnimator = GetComponent<Animator>();
        this.currentPassengerState = PassengerState.WALKINGONFOOTPATH;
        this.myAnimator.SetBool("Idle", false);
        this.myAnimator.SetBool("Walking", true);
        // The first check comes after a random 10 to 120 seconds, so pedestrians do not all stop
        // together; after that it repeats every 120 seconds.
        InvokeRepeating("WaitingForTaxi", Random.Range(10f, 120f), 120f);
	}
    void WaitingForTaxi()
    {
        
        // Only a walking pedestrian starts waiting; in any other state this tick does nothing.
        if (this.currentPassengerState == PassengerState.WALKINGONFOOTPATH)
        {
            this.currentPassengerState = PassengerState.WAITTING;
            this.myAnimator.SetBool("Idle", true);
            this.myAnimator.SetBool("Walking", false);
          
            this.destination = DestinationController.instance.GetDestination(this.transform);
           
            this.aiPath.target = this.destination;
            Game.Logging("gameobject name " + gameObject.name);
            // The search runs asynchronously, and CallBack carries the flow on once the path is
            // ready.
            this.aiPath.SearchPath(this.CallBack, this.destination);
                
        }
    }

    public void CallBack(Pathfinding.Path p)
    {
        Game.Logging("CallBack works");
        // The trip length is kept so it can be handed to the taxi in OnTriggerEnter.
        this.distanceToBeTraveled = p.GetTotalLength();
        Game.Logging("Distance to be Traveled" + this.distanceToBeTraveled);
        this.OnStartWaitingForTaxi(this.destination);
        
        
    }
    internal void OnStartWaitingForTaxi(Transform destinationToReach)
    {
        if (destinationToReach)
        {
            this.destination = destinationToReach;
            this.waitingForTaxiEffect.SetActive(true);
            Invoke("OnStopWaitingForTaxi", 50f);

        }
    }

    internal Transform GetDestination()
    {
        return this.destination;
    }
    /// <summary>
    /// When the timer ends, a pedestrian who is still waiting returns to walking and drops the
    /// destination, while one still negotiating re-arms the check for another 50 seconds.
    /// </summary>
    void OnStopWaitingForTaxi()
    {
        if (this.currentPassengerState == PassengerState.WAITTING)
        {
            this.waitingForTaxiEffect.SetActive(false);
            this.currentPassengerState = PassengerState.WALKINGONFOOTPATH;
            this.myAnimator.SetBool("Walking", true);
            this.myAnimator.SetBool("Idle", false);
            this.destination = null;

        }
        else if (currentPassengerState ==PassengerState.NEGOTIATING)
        {
            Invoke("OnStopWaitingForTaxi", 50f);
        }
    }
   void MoveTowardTaxi()
    {
        transform.LookAt(myTaxi.transform);
        myAnimator.SetBool("Idle", false);  
    }
    void OnTriggerEnter(Collider other)
    {
        
        // Both the name match and the taxi's FreeToHire state gate pickup, so a busy taxi passing
        // by is ignored.
        if (this.currentPassengerState == PassengerState.WAITTING && other.gameObject.name.Contains("MyTaxi") &&TaxiCarScript.instance.currentTaxiState==TaxiState.FreeToHire )
        {
            this.currentPassengerState = PassengerState.NEGOTIATING;
            GameUIController.instance.PickupButtonPopup();
            this.waitingForTaxiEffect.SetActive(false);
            TaxiCarScript.instance.DestinationToReach(this.destination,this.transform,this.distanceToBeTraveled);
            // The taxi's transform is stored for FairAccepted, which has to come after this
            // trigger.
            this.parentTransform = other.transform;
            

        }
        
    }
    public void FairAccepted()
    {
        this.currentPassengerState = PassengerState.ABOARD;
        // Parenting the pedestrian to the taxi makes them ride along with it.
        this.transform.parent = parentTransform; 
        parentTransform.GetComponent<TaxiCarScript>().OnFairAccepted(this.destination);
    }
    public void FairRejected()
    {

        // Switching back to WAITTING first lets OnStopWaitingForTaxi take its waiting branch,
        // which returns the pedestrian to walking right away.
        this.currentPassengerState = PassengerState.WAITTING;
        OnStopWaitingForTaxi();
    }
    void OnTriggerExit(Collider other)
    {

        if (other.gameObject.name.Contains("MyTaxi") && this.currentPassengerState == PassengerState.ABOARD)
        {
            this.currentPassengerState = PassengerState.WALKINGTOFOOTPATH;
            this.myAnimator.SetBool("Idle", false);
            this.myAnimator.SetBool("Walking",true);
        }
    }

    void PlayIDLE()
    {
        this.currentPassengerState = PassengerState.IDLE;
        this.myAnimator.SetBool("Idle", true);
        waitingForTaxiEffect.SetActive(false);
    }
    
	
}
