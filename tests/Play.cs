// Starts the game as the start does, and reads what the player and the server see.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static readonly string Prefs = Path.Combine(Path.GetTempPath(), "taxi-tests-" + Environment.ProcessId + ".json");

    /// <summary>
    /// A fresh run of the game: a new world, empty prefs, the example's server data, the given
    /// Facebook user (null: none) and the friends picked in request dialogs; scene 0 loaded.
    /// </summary>
    public static void Start(string fbUser = "1001", params string[] friends)
    {
        PlayerPrefs.FilePath = Prefs;
        File.Delete(Prefs);
        GSServer.DataFile = Path.Combine(AppContext.BaseDirectory, "server.json");
        GSServer.Reset();
        FB.StandInUserId = fbUser;
        FB.StandInFirstName = "Ann";
        FB.StandInFriends = friends.ToList();
        AN_GoogleSignIn.StandInAccount = string.Empty;
        AN_Games.StandInUnlocked.Clear();
        AN_Games.StandInScores.Clear();
        AN_ProxyActivity.StandInOpened.Clear();
        AN_BillingClient.StandInFlows.Clear();
        AN_BillingClient.StandInOwned.Clear();
        Restart();
    }

    /// <summary>
    /// The player quits and starts the game again: the prefs file and the server keep what they
    /// hold, the game's memory does not.
    /// </summary>
    public static void Restart()
    {
        Host.Reset();
        typeof(Game).TypeInitializer.Invoke(null, null);
        FB.StandInReset();
        Advertisement.StandInReset();
        Program.Register();
        Host.LoadScene(0);
        Host.Step();
    }

    /// <summary>The returning player of the example's data, signed in with Facebook.</summary>
    public static void SignedIn()
    {
        Start();
        Host.Wait(4);
    }

    /// <summary>Runs the player's commands; a command that prints is a failure.</summary>
    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Equal(string.Empty, Program.Run(command));
        }
    }

    public static string Text(string name)
    {
        return Host.FindAny(name).GetComponent<Text>().text;
    }

    public static bool Shows(string name)
    {
        GameObject go = Host.FindAny(name);
        return go != null && go.activeInHierarchy;
    }

    public static T Get<T>(string name) where T : Component
    {
        return Host.FindAny(name).GetComponent<T>();
    }

    public static int Balance
    {
        get { return UserDetails.instance.Balance; }
    }

    /// <summary>The keys of the events the server got, in order.</summary>
    public static List<string> Events()
    {
        return GSServer.Requests.Where(r => r.Kind == "LogEvent").Select(r => r.EventKey).ToList();
    }

    /// <summary>The attributes of the last event the server got under that key.</summary>
    public static Dictionary<string, object> Sent(string eventKey)
    {
        return GSServer.Requests.Last(r => r.EventKey == eventKey).Attributes;
    }
}
