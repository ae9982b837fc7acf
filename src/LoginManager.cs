/*
 * Signs the player in through Facebook and then into GameSparks, and starts loading the player's
 * server data. Awake keeps one persistent instance and, three seconds later, calls
 * LoginToFacebook, which initializes the Facebook SDK if needed and then logs in with read
 * permissions. GameSparksLogin takes that login result and chooses either the Facebook-token
 * connect path or the email-and-password path saved in PlayerPrefs. Both paths ask the server
 * whether the player is new. A returning player's details are fetched with the USER_DETAILS_GET
 * event, while a new one is set up with a durable USER_DETAILS event, after which other singleton
 * managers are told to fetch their data. ScorePost shares the player's balance to the Facebook
 * feed, or starts the login flow when there is no session.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Facebook.Unity;
using System;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class LoginManager : MonoBehaviour {
    /// <summary>
    /// Shared instance. The first LoginManager to run Awake claims it, and any later copy destroys
    /// itself.
    /// </summary>
    public static LoginManager instance;

    /// <summary>
    /// Values passed to FB.FeedShare by CallFBFeed. ScorePost overwrites the caption and
    /// description, and CallFBFeed then replaces the description with the current balance.
    /// </summary>
    internal string FeedToID = string.Empty;
    internal string FeedLink = "http://www.pellario.com";
    internal string FeedLinkName = "Taxi!!! Taxi!!!";
    internal string FeedLinkCaption = "win";
    internal string FeedLinkDescription = "I earnd : ";
    /// <summary>
    /// When this is empty, CallFBFeed passes a null Uri instead of building one from it.
    /// </summary>
    internal string FeedPicture = string.Empty;
    internal string FeedMediaSource = string.Empty;
    internal string FeedActionName = string.Empty;
    internal string FeedActionLink = string.Empty;
    internal string FeedReference = string.Empty;
    internal bool IncludeFeedProperties = true;

    Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

    /// <summary>
    /// Checked before first-time and further setup. When it is true, those paths return without
    /// sending any request.
    /// </summary>
    public bool isAllDataSet;
    
    /// <summary>
    /// Filled from the server's IS_BASIC_SET flag in SetupOfFurtherLogin. A false value sends the
    /// player through first-time setup.
    /// </summary>
    public bool isBasicSet;
    /// <summary>
    /// Hidden, with signinSignupPopup shown in its place, when no saved email or password exists or
    /// the email sign-in fails.
    /// </summary>
    public GameObject loadingScreen;
    internal bool isLogin;
    public GameObject signinSignupPopup;

    public void Awake()
    {
        // Keeps the player loop running while the app is not focused, for example while a login
        // dialog is shown.
        Application.runInBackground = true;
        // A second LoginManager, such as the one created when scene 0 is reloaded after a failed
        // connect, is destroyed at once and starts no login of its own.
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
        // Invoke finds LoginToFacebook by its string name, so renaming the method would quietly
        // stop the delayed login.
        Invoke("LoginToFacebook",3);
    }
    public void Start()
     {
        instance = this;      
    }  

    public void LoginToFacebook()
    {
        // FB.Init completes asynchronously. Passing CallFBLogin as its callback makes the login
        // wait until the SDK is ready.
        if (!FB.IsInitialized)
        {
            Game.Logging("calling FB.INIT");
            FB.Init(CallFBLogin);// Call The FB init and pass call back to FB login
            
        }
        else
        {
            Game.Logging("facebook is already Initalized calling login function");
            CallFBLogin();
        }

    }

    void OnApplicationPause(bool pauseStatus)
    {
    }

    /// <summary>
    /// Callback for the read-permission login. Any error falls back to email sign-in. With no
    /// error, the Facebook token path runs, which sends nothing if FB.IsLoggedIn is still false.
    /// </summary>
    public void GameSparksLogin(IResult result)
    {

        if (result.Error != null)
        {
            _GameSparksEmailLogin();
        }
        else
        {
            _GameSparksLogin();
        }
    }

    /// <summary>
    /// Connects the current Facebook access token to a GameSparks account. Without a Facebook
    /// session it does nothing.
    /// </summary>
    public void _GameSparksLogin()
    {
        
        if (FB.IsLoggedIn)
        {
            Game.Logging("Get the callback " );
            // The name lookup starts before the connect request and does not wait for it.
            FBData.instance.GetMyName();
            new FacebookConnectRequest()
                   .SetAccessToken(AccessToken.CurrentAccessToken.TokenString.Trim()).Send((response) =>
                   {
                       Game.Logging("FacebookConnectRequest.HasErrors:" + response.HasErrors);
                       Game.Logging("FacebookConnectRequest.UserId:" + response.UserId);
                       Game.Logging("New User " + response.NewPlayer);
                       // On a failed connect, the GameSparks and Facebook sessions are both
                       // cleared and scene 0 is loaded again.
                       if (response.HasErrors)
                       {
                           GameSparks.Core.GS.Reset();                        
                           FB.LogOut();
                           Application.LoadLevel(0);
                           return;
                       }
                       else
                       {
                           // NewPlayer is a nullable bool, so .Value throws if the response leaves
                           // it unset.
                           if (!response.NewPlayer.Value)
                           {
                               Game.Logging("User is not new");
                               if (isAllDataSet == true)
                               {
                                   return;
                               }                              
                               // Returning players fetch their stored details. Whether the reply
                               // contains USER_DETAILS decides if those details are applied or if
                               // first-time setup runs instead.
                               new LogEventRequest().SetEventKey("USER_DETAILS_GET").Send((responses) =>
                               {
                                   if (!responses.HasErrors)
                                   {
                                       Game.Logging("Inside response USER_DETAILS_GET");
                                       // Without a UserDetails instance there is nowhere to store
                                       // the reply, so the other managers are not asked to load
                                       // either.
                                       if (UserDetails.instance == null)
                                       {
                                           Game.Logging("UserDetails is instance " + UserDetails.instance);
                                           return;
                                       }
                                       if (responses.ScriptData.GetGSData("USER_DETAILS") != null)
                                       {
                                           UserDetails.instance.SetUserDetailsOnLogin(responses);
                                       }
                                       else
                                       {
                                           SetupOfFirstTimeLogin();
                                           return;
                                       }

                                       // Reached only after USER_DETAILS existed and was applied
                                       // to UserDetails.
                                       CarEfficiencyInfoManager.instance.GetEfficencyDataFromServer();
                                       MyGarageManager.instance.GetDataFromServer();
                                       MyWheelUpgradePriceManager.instance.GetDataFromServer();
                                       MyDecalUpgradePriceManager.instance.GetDataFromServer();
                                       MyColorUpgradePriceManager.instance.GetDataFromServer();
                                       MyShowRoomManager.instance.GetDataFromServer();

                                   }
                                   else
                                   {
                                       Game.Logging("Error Posting Score...");

                                   }
                                   return;
                               }); 
                           }
                           else if (response.NewPlayer.Value == true)
                           {


                               // Even a brand-new player skips setup once isAllDataSet is true.
                               if (isAllDataSet == true)
                               {
                                   return;
                               }
                               SetupOfFirstTimeLogin();

                           }                       
                       }


                   });

            return;
        }
    }


    /// <summary>
    /// Signs in to GameSparks with the email and password saved in PlayerPrefs under the keys
    /// emailid and password.
    /// </summary>
    public void _GameSparksEmailLogin()
    {
        // No Facebook session is needed to sign in by email; only the name comes from Facebook.
        {
            if (FB.IsLoggedIn)
            {
                FBData.instance.GetMyName();
            }
            string emailid= PlayerPrefs.GetString("emailid", string.Empty);
            string password= PlayerPrefs.GetString("password", string.Empty);

            // If either value is empty, no credentials are stored. The loading screen is hidden,
            // the sign-in popup is shown, and no request is sent.
            if (emailid == string.Empty || password == string.Empty)
            {
                loadingScreen.SetActive(false);
                signinSignupPopup.SetActive(true);
            }
            else
            {
                Game.Logging("Fall in else ");
                new GameSparks.Api.Requests.AuthenticationRequest().SetUserName(emailid).SetPassword(password).Send((response) => {
                    Game.Logging("FacebookConnectRequest.HasErrors:" + response.HasErrors);
                    Game.Logging("FacebookConnectRequest.UserId:" + response.UserId);
                    Game.Logging("New User " + response.NewPlayer);
                    // On failure the user is returned to the sign-in popup. The saved email and
                    // password stay in PlayerPrefs.
                    if (response.HasErrors)
                    {
                       
                        Game.Logging("response" + response.JSONString);
                        LoadingScript.instance.gameObject.SetActive(false);
                        signinSignupPopup.SetActive(true);

                    }
                    else
                    {
                        if (!response.NewPlayer.Value)
                        {
                            Game.Logging("User is not new");

                            // Returning email users go through SetupOfFurtherLogin, which first
                            // asks the server whether basic setup has finished.
                            SetupOfFurtherLogin();
                        }
                        else if (response.NewPlayer.Value == true)
                        {


                            if (isAllDataSet == true)
                            {
                                return;
                            }

                            // New email users get the variant that sends the saved email as the
                            // identifier instead of a Facebook user id.
                            _SetupOfFirstTimeLogin();

                        }

                    }

                });

            }

            return;
        }
    }


    public void GoToHome()
    {
    }
  

    /// <summary>
    /// Sends ALL_SETUP_DONE and reads IS_BASIC_SET from the reply. False means the account exists
    /// but was never initialized, so first-time setup runs. True loads the details the same way the
    /// Facebook path does.
    /// </summary>
    public void SetupOfFurtherLogin()
    {
        if (isAllDataSet == true)
        {
            return;
        }
        new LogEventRequest().SetEventKey("ALL_SETUP_DONE").Send((responses1) =>
        {

            if (!responses1.HasErrors)
            {

                GSData data = responses1.ScriptData.GetGSData("ALL_SETUP_DONE");
                // bool.Parse accepts only true or false in any letter case, with surrounding
                // whitespace allowed. Any other string, a null value, or a missing ALL_SETUP_DONE
                // object throws inside this callback.
                isBasicSet = bool.Parse(data.GetString("IS_BASIC_SET"));
                Game.Logging("isBaiscSet " + isBasicSet);
                if (isBasicSet == false)
                {


                    Game.Logging("isBaiscSet " + isBasicSet);
                    // These need to be set once 
                    SetupOfFirstTimeLogin();
                }
                else
                {
                    new LogEventRequest().SetEventKey("USER_DETAILS_GET").Send((responses) =>
                    {
                        if (!responses.HasErrors)
                        {
                            Game.Logging("Inside response USER_DETAILS_GET");
                            if (UserDetails.instance == null)
                            {
                                Game.Logging("UserDetails is instance " + UserDetails.instance);
                                return;
                            }

                            if (responses.ScriptData.GetGSData("USER_DETAILS") != null)
                            {
                                UserDetails.instance.SetUserDetailsOnLogin(responses);
                            }
                            else
                            {
                                SetupOfFirstTimeLogin();
                                return;
                            }

                            CarEfficiencyInfoManager.instance.GetEfficencyDataFromServer();
                            MyGarageManager.instance.GetDataFromServer();
                            MyWheelUpgradePriceManager.instance.GetDataFromServer();
                            MyDecalUpgradePriceManager.instance.GetDataFromServer();
                            MyColorUpgradePriceManager.instance.GetDataFromServer();
                            MyShowRoomManager.instance.GetDataFromServer();


                        }
                        else
                        {
                            Game.Logging("Error Posting Score...");

                        }
                        return;
                    });
                }
               
            }
           

        });
    }
    /// <summary>
    /// Creates the player's server record keyed by the Facebook user id, so it needs a current
    /// access token. The request is marked durable, so the SDK keeps it for resending when it
    /// cannot be delivered.
    /// </summary>
    public void SetupOfFirstTimeLogin()
    {

        new LogEventRequest()
  .SetDurable(true)
  .SetEventKey("USER_DETAILS")
  .SetEventAttribute("FB_USER_ID", AccessToken.CurrentAccessToken.UserId.ToString())
  .SetEventAttribute("LOGIN_FIRST_TIME", "true").Send((responses) =>
  {
      if (!responses.HasErrors)
      {
          Game.Logging(" this is first timer login response ");
          // The buyable-car setup is sent first and not awaited. The details from this same
          // response are then applied. Unlike the returning-player path, MyGarageManager is not
          // asked to load here.
          Set_Buyable_Car_Info();
          CarEfficiencyInfoManager.instance.GetEfficencyDataFromServer();
          UserDetails.instance.SetUserDetailsOnLogin(responses);
          MyWheelUpgradePriceManager.instance.GetDataFromServer();
          MyColorUpgradePriceManager.instance.GetDataFromServer();
          MyDecalUpgradePriceManager.instance.GetDataFromServer();
          MyShowRoomManager.instance.GetDataFromServer();

      }
      else
      {
          Game.Logging("Error Posting Score...");

      }

      return;

  });
    }


    /// <summary>
    /// Same as SetupOfFirstTimeLogin, except that FB_USER_ID carries the saved email, so no
    /// Facebook session is needed.
    /// </summary>
    public void _SetupOfFirstTimeLogin()
    {

        new LogEventRequest()
  .SetDurable(true)
  .SetEventKey("USER_DETAILS")
  .SetEventAttribute("FB_USER_ID",PlayerPrefs.GetString("emailid",string.Empty))
  .SetEventAttribute("LOGIN_FIRST_TIME", "true").Send((responses) =>
  {
      if (!responses.HasErrors)
      {
          Game.Logging(" this is first timer login response ");
          Set_Buyable_Car_Info();
          CarEfficiencyInfoManager.instance.GetEfficencyDataFromServer();
          UserDetails.instance.SetUserDetailsOnLogin(responses);
          MyWheelUpgradePriceManager.instance.GetDataFromServer();
          MyColorUpgradePriceManager.instance.GetDataFromServer();
          MyDecalUpgradePriceManager.instance.GetDataFromServer();
          MyShowRoomManager.instance.GetDataFromServer();

      }
      else
      {
          Game.Logging("Error Posting Score...");

      }

      return;

  });
    }





    /// <summary>
    /// Asks the server to initialize buyable car info. A success needs no local action, and a
    /// failure is only logged.
    /// </summary>
    void Set_Buyable_Car_Info()
    {
        new LogEventRequest()
                .SetDurable(true)                 
                .SetEventKey("BUYABLE_CAR_INIT_INFO_SET").Send((responses) =>
                {
                    if (!responses.HasErrors)
                    {                      
                        
                    }
                    else
                    {
                        Game.Logging("Error Posting Score...");
                    }

                    return;

                });
    }


    void CallFBInit()
    {
        FB.Init(OnInitComplete, OnHideUnity);
    }


    void OnInitComplete()
    {
        Game.Logging("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
    }

    /// <summary>
    /// Called by the Facebook SDK when its own UI hides or shows the game.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        Game.Logging("Is game showing? " + isGameShown);
    }
    /// <summary>
    /// Opens the read-permission login dialog only when no session exists. An existing session goes
    /// straight to the GameSparks connect.
    /// </summary>
    void CallFBLogin()
    {

        if (!FB.IsLoggedIn)
        {
            Game.Logging("Not LoginIN");
            FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email","user_friends" }, GameSparksLogin);
        }
        else
        {
            Game.Logging("I am in CallFBLogin user is logged In");

            _GameSparksLogin();
        }
    }

    /// <summary>
    /// Posting needs publish_actions. If the current token already has it, the balance is posted at
    /// once. Otherwise a second login asks for that permission alone.
    /// </summary>
    public void CallLogInWithPublishPermissions()
    {
        // It is generally good behavior to split asking for read and publish
        // permissions rather than ask for them all at once.
        if (AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
        {
            // User is already logged in with publish permission
            instance.ScorePost("TaxiTaxi ", "I Earned " + UserDetails.instance.Balance);
        }
        else
        {
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, LoginWithPublishPermissionsCallback);
        }

    }

    /// <summary>
    /// An error or a cancelled login is only logged. Success posts the balance through ScorePost.
    /// </summary>
    void LoginWithPublishPermissionsCallback(IResult result)
    {
        if (result.Error != null)
        {
            Game.Logging("error");
        }
        else if (!FB.IsLoggedIn)
        {
            Game.Logging("cancelled");
        }
        else
        {

            instance.ScorePost("TaxiTaxi ", "I Earned " + UserDetails.instance.Balance);

            Game.Logging("successful");
        }
    }

    public void CallFBLogout()
    {
        FB.LogOut();
    }

    /// <summary>
    /// On error it logs the error and sends the same profile query again with itself as the
    /// callback, so it keeps resending until a call succeeds.
    /// </summary>
    void APICallback(IResult result)
    {
        Game.Logging("APICallback");
        if (result.Error != null)
        {
            Game.LoggingError(result.Error);
            FB.API("/me?fields=id,first_name,last_name,friends.limit(100).fields(first_name,id)", Facebook.Unity.HttpMethod.GET, APICallback);
            return;
        }

        var dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as IDictionary;
    }

    /* Invite Friends Flow */

    void appRequestCallback(IResult result)
    {
        // The raw result is parsed as JSON. A cancelled key means the dialog was dismissed, and a
        // request key means the request was sent.
        if (result != null)
        {
            var responseObject = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;

            object obj = 0;
            if (responseObject.TryGetValue("cancelled", out obj))
            {
                Game.Logging("Request cancelled");
            }
            else if (responseObject.TryGetValue("request", out obj))
            {
                Game.Logging("Request sent");
            }
        }
    }

    //post on user feed score
    internal void ScorePost(string caption, string description)
    {
        // Stored in the fields that CallFBFeed reads.
        FeedLinkCaption = caption;
        FeedLinkDescription = description;
        if (FB.IsLoggedIn)
        {

            //this is after login, calling feed
            CallFBFeed();
        }
        else
        {
            // Without a session this starts the login flow instead of posting.
            LoginToFacebook();// call login function then post score
        }
    }
    //call feed to post 
    void CallFBFeed()
    {
        FeedLinkDescription = "I earned $" + UserDetails.instance.Balance;
        Dictionary<string, string[]> feedProperties = null;
        if (IncludeFeedProperties)
        {
            feedProperties = FeedProperties;
        }
        FB.FeedShare(
            FeedToID,
            new Uri(FeedLink),
            FeedLinkName,
            FeedLinkCaption,
            FeedLinkDescription,
            string.IsNullOrEmpty(FeedPicture) ? null : new Uri(FeedPicture),
            FeedMediaSource,
            Callback
        );
    }
    public void Callback(IResult result)
    {
        Game.Logging("Error Response:\n" + result.Error);
        Game.Logging("Success Response:\n" + result.RawResult);
    }

    // Clean up 
    void OnApplicationQuit()
    {
        // Ends the Facebook session and the GameSparks connection when the app exits.
        FB.LogOut();
        GameSparks.Core.GS.Disconnect();
    }
}
