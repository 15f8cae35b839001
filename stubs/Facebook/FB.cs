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
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken;

        public string UserId;
        public List<string> Permissions;

        public AccessToken(string userId, List<string> permissions)
        {
            UserId = userId;
            Permissions = permissions;
        }
    }

    public class LoginResult : ILoginResult
    {
        string error;
        AccessToken token;

        public LoginResult(AccessToken token, string error)
        {
            this.token = token;
            this.error = error;
        }

        public string Error { get { return error; } }
        public bool Cancelled { get { return false; } }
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
                result = new LoginResult(null, "Login refused");
                UnityEngine.Player.output.WriteLine("[facebook] login refused");
            }
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken(LocalUserId(), permissions);
                result = new LoginResult(AccessToken.CurrentAccessToken, null);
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
