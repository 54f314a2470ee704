// Stand-ins for the ad SDK's rewarded video, interstitial and banner: each logs what it was asked.
using System;
using UnityEngine;

public class LSRewardAd
{
    public static LSRewardAd Instance = new LSRewardAd();

    // Whether the video is watched to the end; only a test sets it false.
    public bool finished = true;

    public void showVideo(Action<bool> done, string tip)
    {
        Debug.Log("LSRewardAd.showVideo: " + tip + " -> " + finished);
        done(finished);
    }
}

public class LSInterstitialAd
{
    public static LSInterstitialAd Instance = new LSInterstitialAd();

    public void showInterstitialAd(Action<bool> done)
    {
        Debug.Log("LSInterstitialAd.showInterstitialAd");
        done(true);
    }
}

public class LSBannerAd
{
    public static LSBannerAd Instance = new LSBannerAd();

    public void removeBannerAd() => Debug.Log("LSBannerAd.removeBannerAd");
}
