// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms), which the game signs in to
// Google Play Games through. One local user signs in, whose id is the setting DH_USER_ID (default "local-user").
// A test may set Social.refuse to make the next sign-ins fail.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        void Authenticate(Action<bool> callback);
    }

    public class LocalUser : ILocalUser
    {
        string userId = string.Empty;
        bool signedIn;

        public string id { get { return userId; } }

        public void Authenticate(Action<bool> callback)
        {
            if (Social.refuse)
            {
                signedIn = false;
                userId = string.Empty;
                Player.output.WriteLine("[google] sign-in refused");
            }
            else
            {
                userId = Environment.GetEnvironmentVariable("DH_USER_ID");
                if (string.IsNullOrEmpty(userId))
                {
                    userId = "local-user";
                }
                signedIn = true;
                Player.output.WriteLine("[google] signed in as " + userId);
            }
            if (callback != null)
            {
                callback(signedIn);
            }
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        // Set by a test: sign-ins fail as when the player refuses or has no network.
        public static bool refuse;

        static ILocalUser user = new LocalUser();

        public static ILocalUser localUser
        {
            get { return user; }
        }
    }
}
