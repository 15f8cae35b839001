/*
 * Plays rewarded and interstitial ads through Heyzap and pays the reward when a rewarded video
 * finishes. ShowVideoReward and ShowVideoRewardDouble set the shared videoReward mode. PlayVideo
 * then registers the display listener and shows a video if one is ready, or fetches one for a
 * later call. OnVideoState reads that mode when the ad reports completion: mode 0 credits the
 * map's gift and saves, and any other mode raises the "WatchAds" event. The mode is a single
 * static field, so a second Show call before the first video's result arrives changes which reward
 * that result pays.
 */
using UnityEngine;
using Heyzap;

public class AdsVideoController
{
    // What the map's video gift gives: soul stones of the rolled hero, or diamonds.
    public static int soulStoneGift = 10;
    public static int diamondGift = 50;

    static int videoReward; // 0 is the map's gift, 1 is the win screen's double gold
    /// <summary>
    /// Set once by Listen so SetDisplayListener is registered a single time for the app's life,
    /// however many videos are shown.
    /// </summary>
    static bool listening;

    static void Listen()
    {
        if (listening)
        {
            return;
        }
        listening = true;
        HZIncentivizedAd.SetDisplayListener(OnVideoState);
    }

    public static void LoadAdVideoRewardFull()
    {
        HZIncentivizedAd.Fetch();
    }

    public static void ShowVideoReward()
    {
        videoReward = 0;
        PlayVideo();
    }

    public static void ShowVideoRewardDouble()
    {
        videoReward = 1;
        PlayVideo();
    }

    public static void ShowAdsFull()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
        else
        {
            // Nothing is shown on this call; the fetch only readies an interstitial for a later
            // call.
            HZInterstitialAd.Fetch();
        }
    }

    static void PlayVideo()
    {
        // The listener is registered before Show so the result of the very first video reaches
        // OnVideoState.
        Listen();
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
        else
        {
            Debug.Log("No video available");
            // The player gets no reward on this tap; the fetch readies a video for the next one.
            HZIncentivizedAd.Fetch();
        }
    }

    static void OnVideoState(string adState, string adTag)
    {
        if (adState == "incentivized_result_complete")
        {
            if (videoReward == 0)
            {
                GiveGift();
            }
            else
            {
                // Double gold is not applied here but by whatever subscribed to "WatchAds" through
                // EventManager; with no subscriber the trigger does nothing.
                EventManager.TriggerEvent("WatchAds");
            }
        }
        else if (adState == "incentivized_result_incomplete")
        {
            Debug.Log("Video not watched to the end: no reward");
        }
    }

    static void GiveGift()
    {
        // BonusGift 0 gives soul stones to hero SystemGiftController.typeSoul, and any other value
        // gives diamonds; for example typeSoul 3 adds 10 to soulStone[3].
        if (GameManager.BonusGift == 0)
        {
            int idHr = SystemGiftController.typeSoul;
            GameManager.soulStone[idHr] += soulStoneGift;
            Debug.Log("Gift: " + GameManager.nameHr[idHr] + " soul gem x" + soulStoneGift);
        }
        else
        {
            GameManager.totalDiamond += diamondGift;
            Debug.Log("Gift: diamond x" + diamondGift);
        }
        // Saving right away keeps the reward if the app is closed before the next save.
        SaveGameController.SaveAllGame();
    }
}
