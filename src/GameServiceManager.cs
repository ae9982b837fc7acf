/*
 * Connects the game to Google Play Games on Android through the SA.Android plugin and reports
 * achievements and leaderboard scores. One instance survives scene loads. Start checks that Play
 * services are present, then reuses a cached signed-in account or starts an interactive sign-in.
 * The resulting account field is what isSignedIn checks. While signed in, FixedUpdate calls
 * UnlockAchievment on every physics step; it compares counters on Game against thresholds and sets
 * PlayerPrefs flags so each tier is sent once per device. The leaderboard and achievement UI
 * methods open the native screens through a proxy activity, or start sign-in when no account is
 * held.
 */
using UnityEngine;
using SA.Android.GMS.Common;
using SA.Android.Templates;
using SA.Android.GMS.Games;
using SA.Android.App;
using SA.Android.GMS.Auth;
using SA.Android.Utilities;
using SA.Android.GMS.Drive;
using SA.Android.GMS.Snapshots;
using SA.Foundation.Templates;



public class GameServiceManager : MonoBehaviour
{
   
    private int achivementBonus=0;
  
    public int AchivementBonus { get{ return achivementBonus; } set { achivementBonus = value; } }

    /// <summary>
    /// Static handle to the surviving instance, set in Awake; other scripts reach this manager
    /// through it.
    /// </summary>
    public static GameServiceManager instance;

    void Awake()
    {
        // The first instance to wake keeps the slot and is kept across scene loads. Any later
        // copy, such as one in a reloaded scene, is destroyed at once, and the early return stops
        // it from running more setup.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }
    }
    void Start()
    {
        Game.Logging("GameScerviceManager...");
       

        // When Play services report SUCCESS, the last signed-in account is reused and no prompt is
        // shown.
        if (AN_GoogleApiAvailability.IsGooglePlayServicesAvailable() == AN_ConnectionResult.SUCCESS)
        {
            Game.Logging("Response success...");
            // The account cached at startup; the sign-in callbacks keep the account they sign in.
            account =  AN_GoogleSignIn.GetLastSignedInAccount();
          // Only when no account is cached does the player get the interactive sign-in.
          if (account == null)
            {
                ConnectGPServices();
            }

        }
        else {
            
            Game.Logging("Google Api not avaliable on current device, trying to resolve");
          
            // The plugin tries to install or enable Play services and reports back asynchronously.
            // Sign-in starts only on success; on failure account stays null, so isSignedIn returns
            // false and the achievement and leaderboard calls stay inactive.
            AN_GoogleApiAvailability.MakeGooglePlayServicesAvailable((SA_Result result) => {
                if (result.IsSucceeded)
                {
                    ConnectGPServices();
                   
               }
            });

        }

        AddEvent();
    }

    private void AddEvent()
    {

    }

    /// <summary>
    /// True when an account was cached at Start or a sign-in in this session succeeded.
    /// </summary>
    public bool isSignedIn()
    {
        return (account != null);

    }


    private AN_GoogleSignInAccount   account;
    private AN_GoogleSignInClient client;

    /// <summary>
    /// Public entry point for starting sign-in; it hands straight to DoSignIn.
    /// </summary>
    public void ConnectGPServices()
    {
        DoSignIn();
    }

    void DoSignOut()
    {
        if (client != null)
        {
        }
    }

    void SignOutFlow()
    {
        var options = new AN_GoogleSignInOptions.Builder(AN_GoogleSignInOptions.DEFAULT_GAMES_SIGN_IN).Build();
        AN_GoogleSignInClient client = AN_GoogleSignIn.GetClient(options);
        client.SignOut(() => {
        });
    }

    /// <summary>
    /// Builds games sign-in options asking for the id, email, profile and the Drive app-folder
    /// scope, and stores the new client in the field. The result arrives later in the callback.
    /// account is replaced only when IsSucceeded is true, and a failure only logs the error,
    /// leaving any earlier account in place.
    /// </summary>
    public void DoSignIn()
    {
        var builder = new AN_GoogleSignInOptions.Builder(AN_GoogleSignInOptions.DEFAULT_GAMES_SIGN_IN);
        builder.RequestId();
        builder.RequestEmail();
        builder.RequestProfile();
        builder.RequestScope(AN_Drive.SCOPE_APPFOLDER);
        var options = builder.Build();
        client = AN_GoogleSignIn.GetClient(options);
        AN_Logger.Log("SignInNoSilent Start1 ");
         Game.Logging("SignInNoSilent Start2");
        client.SignIn((AN_GoogleSignInResult signInResult) => {

            AN_Logger.Log("Sign In StatusCode: " + signInResult.StatusCode);
            Game.Logging("Sign In StatusCode:"+ signInResult.StatusCode);
            if (signInResult.IsSucceeded)
            {
                Game.Logging("Signin Succeed");
                AN_Logger.Log("SignIn Succeeded");
                account = signInResult.Account;


            }
            else {
                Game.Logging("Signin falsed   " + signInResult.Error.FullMessage);
                AN_Logger.Log("SignIn filed: " + signInResult.Error.FullMessage);

            }
         

         
        });
    }

    /// <summary>
    /// Same flow and callback handling as DoSignIn, but the options do not request the Drive
    /// app-folder scope.
    /// </summary>
    public void DoSignInSilent()
    {
        var builder = new AN_GoogleSignInOptions.Builder(AN_GoogleSignInOptions.DEFAULT_GAMES_SIGN_IN);
        builder.RequestId();
        builder.RequestEmail();
        builder.RequestProfile();
        var options = builder.Build();
        client = AN_GoogleSignIn.GetClient(options);
        AN_Logger.Log("SignInNoSilent Start ");
        Game.Logging("SignInNoSilent Start" );
        client.SignIn((AN_GoogleSignInResult signInResult) => {

            AN_Logger.Log("Sign In StatusCode: " + signInResult.StatusCode);
            Game.Logging("Sign In StatusCode:" + signInResult.StatusCode);
            if (signInResult.IsSucceeded)
            {
                Game.Logging("Signin Succeed");
                AN_Logger.Log("SignIn Succeeded");
                account = signInResult.Account;


            }
            else
            {
                Game.Logging("Signin value "+signInResult.ToString());
                Game.Logging("Signin falsed   " + signInResult.Error.FullMessage);
                AN_Logger.Log("SignIn filed: " + signInResult.Error.FullMessage);

            }



        });
    }

    private void FixedUpdate()
    {

        // Runs every physics step while an account is held. Repeated calls do not resend unlocks
        // because UnlockAchievment checks its PlayerPrefs flags first.
        if (isSignedIn())
        {

            UnlockAchievment();
        }

  
          string connectButtonText = "Connect";

          if (isSignedIn())
          {
            connectButtonText = "Disconnect";           
          }
    }


 
 
 

    
    public void LoadEvents()
    {



    }

    
    public void UpdateEvent(string eventID)
    {

    }


  
    void OnPlayerDisconnected()
    {
        Game.Logging("Player Disconnected do something");
        
    }

    void OnPlayerConnected()
    {

        Game.Logging("Player Connected do anything");
    }

 

    void OnDestroy()
    {
     

    }






    #region LEADER BOARD

    public void ShowLeaderBoard(string leaderboardId)
    {

        if (isSignedIn())
        {
            SA.Android.GMS.Games.AN_LeaderboardsClient client = SA.Android.GMS.Games.AN_Games.GetLeaderboardsClient();
            // Asks for the intent that shows every leaderboard, so leaderboardId does not select
            // one here.
            client.GetAllLeaderboardsIntent((AN_IntentResult result) => {
                //Checking if our intent was succedeed
                if (result.IsSucceeded)
                {
                    //If it was succedeed, getting returned from user intent.
                    SA.Android.Content.AN_Intent intent = result.Intent;

                    //for all activity related API you should use AN_ProxyActivity and never use use native activity for callbacks 
                    AN_ProxyActivity proxy = new AN_ProxyActivity();
                    //Opening leaderboard by provided intent.
                    proxy.StartActivityForResult(intent, (AN_ActivityResult intentResult) => {

                        //Destroying proxy activity since it no longer needed and can lead to memory consumptions
                        proxy.Finish();
                    });
                     
                }
                else
                {
                    Game.Logging("Failed to Get leaderboards Intent " + result.Error.FullMessage);


                }
            });




        }
        else
        {

            // Without an account this starts sign-in instead of showing the board. The board is
            // not reopened after sign-in completes, so the caller has to invoke this again.
            DoSignIn();

        }







    }

    public void ShowAchievementsUI()
    {
        // The isSignedIn result is logged, then used to choose between opening the achievements
        // screen and starting sign-in.
        bool status = isSignedIn();
        Game.Logging("isSignin value : " + status);
        if (status)
        {
            SA.Android.GMS.Games.AN_AchievementsClient client = SA.Android.GMS.Games.AN_Games.GetAchievementsClient();
            client.GetAchievementsIntent((AN_IntentResult result) => {
                //Checking if our intent was succedeed
                if (result.IsSucceeded)
                {
                    //If it was succedeed, getting returned from user intent.
                    SA.Android.Content.AN_Intent intent = result.Intent;

                    //for all activity related API you should use AN_ProxyActivity and never use use native activity for callbacks 
                    AN_ProxyActivity proxy = new AN_ProxyActivity();
                    //Opening achievements by provided intent.
                    proxy.StartActivityForResult(intent, (AN_ActivityResult intentResult) => {

                        //Destroying proxy activity since it no longer needed and can lead to memory consumptions
                        proxy.Finish();
                    });
                }
                else
                {
                    Game.Logging("Failed to Get Achievements Intent " + result.Error.FullMessage);


                }
            });
        }
        else
        {

            // As with the leaderboard, the achievements screen is not shown after this sign-in, so
            // the player must trigger it again.
            DoSignIn();

        }


    }

    /// <summary>
    /// Unlike the Show methods, this does not check isSignedIn before getting the client and
    /// submitting.
    /// </summary>
    public void SubmitScoreByLeaderBoardID(string leaderboardId, long score)
    {
        SA.Android.GMS.Games.AN_LeaderboardsClient client = SA.Android.GMS.Games.AN_Games.GetLeaderboardsClient();
        client.SubmitScore(leaderboardId, score, string.Empty);
    }


    #endregion

    #region ACHIEVEMENT

    public void UnlockAchievementById(string achievementId)
    {
        SA.Android.GMS.Games.AN_AchievementsClient client = SA.Android.GMS.Games.AN_Games.GetAchievementsClient();
        client.Unlock(achievementId);
    }

    /// <summary>
    /// numsteps is passed unchanged to the plugin's Increment call.
    /// </summary>
    public void IncrementAchievementById(string achievementId, int numsteps)
    {
        SA.Android.GMS.Games.AN_AchievementsClient client = SA.Android.GMS.Games.AN_Games.GetAchievementsClient();
        client.Increment(achievementId, numsteps);
    }

    /// <summary>
    /// Each counter has its own else-if chain, so at most one tier per counter is unlocked per
    /// call. A lower tier whose flag is already 1 is skipped, letting the next one be checked. For
    /// example, with TotalDistanceTravel at 150 and no flags set, one call unlocks the 10 km tier.
    /// The next call skips it because its flag is now 1, and unlocks the 100 km tier.
    /// </summary>
    public void UnlockAchievment()
    {
        // The distance chain: thresholds 10, 100 and 500 against Game.TotalDistanceTravel, each
        // guarded by its own PlayerPrefs key that is 0 until the tier is sent.
        if (Game.TotalDistanceTravel >= 10 && PlayerPrefs.GetInt("achievement_travel_distance_10km") == 0)
        {
           
            UnlockAchievementById("ACHIEVEMENT_ID_TRAVEL_DISTANCE_10KM");
            PlayerPrefs.SetInt("achievement_travel_distance_10km", 1);

        }else if (Game.TotalDistanceTravel >= 100 && PlayerPrefs.GetInt("achievement_travel_distance_100km") == 0)
        {
            PlayerPrefs.SetInt("achievement_travel_distance_100km", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_TRAVEL_DISTANCE_100KM");
            
        }
        else if (Game.TotalDistanceTravel >= 500 && PlayerPrefs.GetInt("achievement_travel_distance_500km") == 0)
        {
            PlayerPrefs.SetInt("achievement_travel_distance_500km", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_TRAVEL_DISTANCE_500KM");
        }
       



        // Independent of the distance chain: on-time drop tiers at 10, 30, 50, 100 and 500, each
        // marked in PlayerPrefs before its unlock call.
        if (Game.OnTimeDrop >= 10 && PlayerPrefs.GetInt("achievement_ontime_drop_10") == 0)
        {
            PlayerPrefs.SetInt("achievement_ontime_drop_10", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_ONTIME_DROP_10");
            
        }
        else if (Game.OnTimeDrop >= 30 && PlayerPrefs.GetInt("achievement_ontime_drop_30") == 0)
        {
            PlayerPrefs.SetInt("achievement_ontime_drop_30", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_ONTIME_DROP_30");
            
        }
        else if (Game.OnTimeDrop >= 50 && PlayerPrefs.GetInt("achievement_ontime_drop_50") == 0)
        {
            PlayerPrefs.SetInt("achievement_ontime_drop_50", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_ONTIME_DROP_50");
           
        }
        else if (Game.OnTimeDrop >= 100 && PlayerPrefs.GetInt("achievement_ontime_drop_100") == 0)
        {
            PlayerPrefs.SetInt("achievement_ontime_drop_100", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_ONTIME_DROP_100");
            
        }
        else if (Game.OnTimeDrop >= 500 && PlayerPrefs.GetInt("achievement_ontime_drop_500") == 0)
        {
            PlayerPrefs.SetInt("achievement_ontime_drop_500", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_ONTIME_DROP_500");
            
        }






        // Pick-and-drop tiers at 10, 50, 100, 500 and 1000 against Game.PickAndDrops, evaluated
        // whatever the earlier chains did.
        if (Game.PickAndDrops >= 10 && PlayerPrefs.GetInt("achievement_pickup_and_drop10") == 0)
        {
            PlayerPrefs.SetInt("achievement_pickup_and_drop10", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_PICKUP_AND_DROP_10");
          
        }else if (Game.PickAndDrops >= 50 && PlayerPrefs.GetInt("achievement_pickup_and_drop50") == 0)
        {
            PlayerPrefs.SetInt("achievement_pickup_and_drop50", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_PICKUP_AND_DROP_50");
            
        }
        else if (Game.PickAndDrops >= 100 && PlayerPrefs.GetInt("achievement_pickup_and_drop100") == 0)
        {
            PlayerPrefs.SetInt("achievement_pickup_and_drop100", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_PICKUP_AND_DROP_100");
            
        }
        else if (Game.PickAndDrops >= 500 && PlayerPrefs.GetInt("achievement_pickup_and_drop500") == 0)
        {
            PlayerPrefs.SetInt("achievement_pickup_and_drop500", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_PICKUP_AND_DROP_500");
            
        }
        else if (Game.PickAndDrops >= 1000 && PlayerPrefs.GetInt("achievement_ontime_drop_1000") == 0)
        {
            PlayerPrefs.SetInt("achievement_ontime_drop_1000", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_PICKUP_AND_DROP_1000");
            
        }





        // Break-free tiers at 10, 50, 100 and 500 against Game.BreakFreeHero, using the
        // PlayerPrefs keys exactly as written in each branch.
        if (Game.BreakFreeHero >= 10 && PlayerPrefs.GetInt("achievement_breakfree_hero_10") == 0)
        {
            PlayerPrefs.SetInt("achievement_breakfree_hero_10", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_BREAKFREE_HERO_10");

        }else if (Game.BreakFreeHero >= 50 && PlayerPrefs.GetInt("achievement_breakfree_hero__50") == 0)
        {
            PlayerPrefs.SetInt("achievement_breakfree_hero__50", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_BREAKFREE_HERO_50");

        }
        else if (Game.BreakFreeHero >= 100 && PlayerPrefs.GetInt("achievement_breakfree_hero_100") == 0)
        {
            PlayerPrefs.SetInt("achievement_breakfree_hero_100", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_BREAKFREE_HERO_100");

        }
        else if (Game.BreakFreeHero >= 500 && PlayerPrefs.GetInt("achievement_breakfree_hero__500") == 0)
        {
            PlayerPrefs.SetInt("achievement_breakfree_hero__500", 1);
            UnlockAchievementById("ACHIEVEMENT_ID_BREAKFREE_HERO_500");

        }
    }

    public void CloseAchievmentButton()
    {
         
    }
    #endregion
}
