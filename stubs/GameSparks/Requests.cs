// Stand-in for the GameSparks requests (GameSparks.Api.Requests): each Send hands the request to GSServer and calls back at once.
using System;
using System.Collections.Generic;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Core
{
    public abstract class GSTypedRequest<TRequest, TResponse> where TRequest : GSTypedRequest<TRequest, TResponse>
    {
        internal readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        // Every request reaches the stand-in at once, so being durable (resent after a lost connection) changes nothing.
        public TRequest SetDurable(bool durable)
        {
            return (TRequest)this;
        }

        /// <summary>
        /// The SDK runs the callback later, once the server has replied; here it runs inside Send,
        /// so code after Send finds the response already handled.
        /// </summary>
        public void Send(Action<TResponse> callback)
        {
            TResponse response = Answer();
            if (callback != null)
            {
                callback(response);
            }
        }

        internal abstract TResponse Answer();
    }
}

namespace GameSparks.Api.Requests
{
    public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
    {
        string eventKey;

        public LogEventRequest SetEventKey(string eventKey)
        {
            this.eventKey = eventKey;
            return this;
        }

        public LogEventRequest SetEventAttribute(string name, string value)
        {
            attributes[name] = value;
            return this;
        }

        public LogEventRequest SetEventAttribute(string name, long value)
        {
            attributes[name] = value;
            return this;
        }

        public LogEventRequest SetEventAttribute(string name, GSData value)
        {
            attributes[name] = value == null ? null : value.data;
            return this;
        }

        internal override LogEventResponse Answer()
        {
            return GSServer.LogEvent(eventKey, attributes);
        }
    }

    public class RegistrationRequest : GSTypedRequest<RegistrationRequest, RegistrationResponse>
    {
        string userName, password, displayName;

        public RegistrationRequest SetUserName(string userName)
        {
            this.userName = userName;
            return this;
        }

        public RegistrationRequest SetPassword(string password)
        {
            this.password = password;
            return this;
        }

        public RegistrationRequest SetDisplayName(string displayName)
        {
            this.displayName = displayName;
            return this;
        }

        internal override RegistrationResponse Answer()
        {
            return GSServer.Register(userName, password, displayName);
        }
    }

    public class AuthenticationRequest : GSTypedRequest<AuthenticationRequest, AuthenticationResponse>
    {
        string userName, password;

        public AuthenticationRequest SetUserName(string userName)
        {
            this.userName = userName;
            return this;
        }

        public AuthenticationRequest SetPassword(string password)
        {
            this.password = password;
            return this;
        }

        internal override AuthenticationResponse Answer()
        {
            return GSServer.Authenticate(userName, password);
        }
    }

    public class FacebookConnectRequest : GSTypedRequest<FacebookConnectRequest, AuthenticationResponse>
    {
        string accessToken;

        public FacebookConnectRequest SetAccessToken(string accessToken)
        {
            this.accessToken = accessToken;
            return this;
        }

        internal override AuthenticationResponse Answer()
        {
            return GSServer.FacebookConnect(accessToken);
        }
    }
}
