// Stand-in for the ad services (SDK, ADType, Advertisements): nothing is shown; each call is logged,
// and a video "plays" to its end at once. Not rebuilt.
using System;
using UnityEngine;

public enum ADType { Dialog, Default, RewardSkin, Interstitial1Avatar, BannerShop, Exit }

public class SDK
{
    static SDK instance = new SDK();

    public static SDK GetInstence() { return instance; }

    public static void ShowAD(ADType type) { Debug.Log("AD " + type); }

    public void ShowADVideo(Action onDone, Action onFail)
    {
        Debug.Log("AD video");
        onDone();
    }
}

public class Advertisements
{
    public static Advertisements Instance = new Advertisements();

    /// <summary>Ads are available unless a test sets these.</summary>
    public bool interstitialAvailable = true;
    public bool rewardVideoAvailable = true;

    public bool IsInterstitialAvailable() { return interstitialAvailable; }
    public bool IsRewardVideoAvailable() { return rewardVideoAvailable; }

    public void ShowInterstitial(Action callback = null)
    {
        Debug.Log("AD interstitial");
        if (callback != null)
        {
            callback();
        }
    }

    public void ShowRewardedVideo(Action<bool, string> callback)
    {
        Debug.Log("AD rewarded video");
        callback(true, "stand-in");
    }
}
