// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the login the menu's LoginDialog uses.
// There is no Facebook here: one local user logs in, whose id is the setting DH_USER_ID (default "local-user").
// A test may set FB.refuse to make the next logins fail.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken;

        public string UserId;

        public AccessToken(string userId)
        {
            UserId = userId;
        }
    }

    public class LoginResult : ILoginResult
    {
        AccessToken token;

        public LoginResult(AccessToken token)
        {
            this.token = token;
        }

        public AccessToken AccessToken { get { return token; } }
    }

    public static class FB
    {
        // Set by a test: logins fail as when the player refuses or has no network.
        public static bool refuse;

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void LogInWithReadPermissions(List<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LoginResult result;
            if (refuse)
            {
                AccessToken.CurrentAccessToken = null;
                result = new LoginResult(null);
                UnityEngine.Player.output.WriteLine("[facebook] login refused");
            }
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken(LocalUserId());
                result = new LoginResult(AccessToken.CurrentAccessToken);
                UnityEngine.Player.output.WriteLine("[facebook] logged in as " + AccessToken.CurrentAccessToken.UserId);
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        static string LocalUserId()
        {
            string id = Environment.GetEnvironmentVariable("DH_USER_ID");
            if (string.IsNullOrEmpty(id))
            {
                id = "local-user";
            }
            return id;
        }
    }
}
