// Stand-in for the Heyzap ads SDK (namespace Heyzap): rewarded videos and interstitials.
// There is no ad network here: ads are always available and play to the end at once. A rewarded video's Show()
// tells the display listener "show", "incentivized_result_complete", then "hide"; each Show() prints "[ad] ...".
using System;

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static bool IsAvailable()
        {
            return true;
        }

        public static void Fetch()
        {
            UnityEngine.Player.output.WriteLine("[ad] rewarded video fetched");
        }

        public static void Show()
        {
            Tell("show");
            UnityEngine.Player.output.WriteLine("[ad] rewarded video played to the end");
            Tell("incentivized_result_complete");
            Tell("hide");
        }

        static void Tell(string state)
        {
            if (listener != null)
            {
                listener(state, "default");
            }
        }
    }

    public static class HZInterstitialAd
    {
        public static bool IsAvailable()
        {
            return true;
        }

        public static void Fetch()
        {
            UnityEngine.Player.output.WriteLine("[ad] interstitial fetched");
        }

        public static void Show()
        {
            UnityEngine.Player.output.WriteLine("[ad] interstitial shown");
        }
    }
}
