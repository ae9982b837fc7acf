// Stand-in for the GameSparks game server (GameSparks.Core): accounts and requests kept in memory, event answers read from a data file.
using System;
using System.Collections.Generic;
using System.IO;
using Facebook.MiniJSON;
using Facebook.Unity;
using GameSparks.Api.Responses;

namespace GameSparks.Core
{
    public static class GS
    {
        // The stand-in keeps no connection: every request is answered at once, so there is nothing to drop.
        public static void Reset()
        {
        }

        public static void Disconnect()
        {
        }
    }

    // The host-facing side of the server: its data file, the requests it got, a log line per request.
    public static class GSServer
    {
        public class Request
        {
            public string Kind;
            public string EventKey;
            public Dictionary<string, object> Attributes;
        }

        class Account
        {
            public string UserId, Password, DisplayName;
            public bool SignedInBefore;
        }

        static string dataFile = Environment.GetEnvironmentVariable("TAXI_SERVER");
        static Dictionary<string, object> data;
        static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        static readonly List<Request> requests = new List<Request>();

        // The data file: a JSON object of event key -> the ScriptData object that event answers. Missing file = no data.
        public static string DataFile
        {
            get { return string.IsNullOrEmpty(dataFile) ? "server.json" : dataFile; }
            set { dataFile = value; data = null; }
        }

        public static List<Request> Requests
        {
            get { return requests; }
        }

        // Forgets accounts and requests; the data file is read again on the next event.
        public static void Reset()
        {
            accounts.Clear();
            requests.Clear();
            data = null;
        }

        // Sets one event's answer without a file: a JSON text or a Dictionary<string, object>; kept until Reset.
        public static void SetData(string eventKey, object scriptDataJson)
        {
            Data()[eventKey] = scriptDataJson is string ? Json.Deserialize((string)scriptDataJson) : scriptDataJson;
        }

        static Dictionary<string, object> Data()
        {
            if (data == null)
            {
                data = new Dictionary<string, object>();
                if (File.Exists(DataFile))
                {
                    data = Json.Deserialize(File.ReadAllText(DataFile)) as Dictionary<string, object>;
                    if (data == null)
                    {
                        throw new InvalidDataException(DataFile + " does not hold a JSON object");
                    }
                    LoadPlayers();
                }
            }
            return data;
        }

        // The accounts, with the data file's returning players among them once it is read.
        static Dictionary<string, Account> Accounts()
        {
            Data();
            return accounts;
        }

        // "PLAYERS" in the data file: returning players' accounts, by FB_USER_ID or USER_NAME, PASSWORD and DISPLAY_NAME.
        static void LoadPlayers()
        {
            object players;
            if (!data.TryGetValue("PLAYERS", out players) || !(players is List<object>))
            {
                return;
            }
            foreach (object item in (List<object>)players)
            {
                GSData player = new GSData(item as Dictionary<string, object>);
                string key = player.GetString("FB_USER_ID") != null ? "fb:" + player.GetString("FB_USER_ID") : "user:" + player.GetString("USER_NAME");
                if (!accounts.ContainsKey(key))
                {
                    Account account = NewAccount(key, player.GetString("DISPLAY_NAME"));
                    account.Password = player.GetString("PASSWORD");
                    account.SignedInBefore = true;
                }
            }
        }

        internal static LogEventResponse LogEvent(string eventKey, Dictionary<string, object> attributes)
        {
            Dictionary<string, object> answer = Answer("LogEventResponse");
            object scriptData;
            // Every event gets the same fixed ScriptData whatever its attributes. A real
            // GameSparks server runs the event's Cloud Code instead, so here a USER_BALANCE_SET
            // does not change what later events return.
            if (eventKey == null || !Data().TryGetValue(eventKey, out scriptData) || !(scriptData is Dictionary<string, object>))
            {
                scriptData = new Dictionary<string, object>();
            }
            answer["scriptData"] = scriptData;
            Receive("LogEvent", eventKey, attributes, answer);
            return new LogEventResponse(answer);
        }

        internal static RegistrationResponse Register(string userName, string password, string displayName)
        {
            Dictionary<string, object> answer = Answer("RegistrationResponse");
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                Fail(answer, "REQUIRED");
            }
            else if (Accounts().ContainsKey("user:" + userName))
            {
                Fail(answer, "TAKEN");
            }
            else
            {
                Account account = NewAccount("user:" + userName, displayName);
                account.Password = password;
                answer["userId"] = account.UserId;
            }
            Receive("Registration", null, new Dictionary<string, object> { { "userName", userName }, { "displayName", displayName } }, answer);
            return new RegistrationResponse(answer);
        }

        internal static AuthenticationResponse Authenticate(string userName, string password)
        {
            Dictionary<string, object> answer = Answer("AuthenticationResponse");
            Account account;
            if (!Accounts().TryGetValue("user:" + userName, out account) || account.Password != password)
            {
                Fail(answer, "UNRECOGNISED");
            }
            else
            {
                SignIn(account, answer);
            }
            Receive("Authentication", null, new Dictionary<string, object> { { "userName", userName } }, answer);
            return new AuthenticationResponse(answer);
        }

        // Takes the token only while the Facebook stand-in holds it; signs in that Facebook user's account, made on first use.
        internal static AuthenticationResponse FacebookConnect(string accessToken)
        {
            Dictionary<string, object> answer = Answer("AuthenticationResponse");
            AccessToken token = AccessToken.CurrentAccessToken;
            if (string.IsNullOrEmpty(accessToken) || token == null || token.TokenString != accessToken)
            {
                Fail(answer, "NOTAUTHENTICATED");
            }
            else
            {
                Account account;
                if (!Accounts().TryGetValue("fb:" + token.UserId, out account))
                {
                    account = NewAccount("fb:" + token.UserId, FB.StandInFirstName);
                }
                SignIn(account, answer);
            }
            Receive("FacebookConnect", null, new Dictionary<string, object> { { "accessToken", accessToken } }, answer);
            return new AuthenticationResponse(answer);
        }

        static Account NewAccount(string key, string displayName)
        {
            Account account = new Account { UserId = "player" + (accounts.Count + 1), DisplayName = displayName };
            accounts[key] = account;
            return account;
        }

        static void SignIn(Account account, Dictionary<string, object> answer)
        {
            answer["userId"] = account.UserId;
            answer["displayName"] = account.DisplayName;
            answer["newPlayer"] = !account.SignedInBefore;
            account.SignedInBefore = true;
        }

        static Dictionary<string, object> Answer(string className)
        {
            return new Dictionary<string, object> { { "@class", "." + className } };
        }

        static void Fail(Dictionary<string, object> answer, string details)
        {
            answer["error"] = new Dictionary<string, object> { { "DETAILS", details } };
        }

        static void Receive(string kind, string eventKey, Dictionary<string, object> attributes, Dictionary<string, object> answer)
        {
            requests.Add(new Request { Kind = kind, EventKey = eventKey, Attributes = attributes });
            if (UnityEngine.Host.Output == null)
            {
                return;
            }
            string line = kind + (eventKey == null ? "" : " " + eventKey) + " " + Json.Serialize(attributes);
            if (answer.ContainsKey("error"))
            {
                line += " -> " + ((Dictionary<string, object>)answer["error"])["DETAILS"];
            }
            else if (answer.ContainsKey("newPlayer"))
            {
                line += " -> " + answer["userId"] + ((bool)answer["newPlayer"] ? " (new player)" : "");
            }
            UnityEngine.Host.Print("server", line);
        }
    }
}

// Imported by the game's scripts; nothing in them is used.
namespace GameSparks.Api
{
}

namespace GameSparks.Api.Messages
{
}

namespace GameSparks.Api.Notifications
{
}
