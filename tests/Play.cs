// Starts the game as the start does, and reads what the player and the server see.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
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

    /// <summary>Game's static fields as a new run of the program has them.</summary>
    static readonly Dictionary<FieldInfo, object> GameStart = typeof(Game).GetFields(BindingFlags.Public | BindingFlags.Static)
        .ToDictionary(f => f, f => f.GetValue(null));

    /// <summary>Every picture request the game made, as the proxy on this machine got it.</summary>
    public static readonly List<string> PictureRequests = new List<string>();

    /// <summary>
    /// Downloads go through a proxy on this machine that answers each with a 64x64 PNG header, so
    /// no call leaves it.
    /// </summary>
    static Play()
    {
        TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
        byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 64, 8, 6, 0, 0, 0, 0, 0, 0, 0 };
        Task.Run(async () =>
        {
            while (true)
            {
                using (TcpClient client = await proxy.AcceptTcpClientAsync())
                using (NetworkStream stream = client.GetStream())
                {
                    byte[] buffer = new byte[4096];
                    int read = await stream.ReadAsync(buffer, 0, buffer.Length);
                    lock (PictureRequests)
                    {
                        PictureRequests.Add(System.Text.Encoding.ASCII.GetString(buffer, 0, read).Split(' ')[1]);
                    }
                    byte[] head = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: image/png\r\nContent-Length: " + png.Length + "\r\nConnection: close\r\n\r\n");
                    await stream.WriteAsync(head, 0, head.Length);
                    await stream.WriteAsync(png, 0, png.Length);
                }
            }
        });
    }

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
        foreach (KeyValuePair<FieldInfo, object> field in GameStart)
        {
            field.Key.SetValue(null, field.Value);
        }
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
