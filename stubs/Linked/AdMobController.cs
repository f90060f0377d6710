// Stand-in for the ad network's plug-in (AdMob). Nothing is shown: an interstitial is "loaded" when
// requested and printed when shown; a rewarded ad is always ready and, once shown, ends by paying
// the player through AdsController.Instance.RewardPlayer, so it is compiled into the game.
using System;

public class AdMobController
{
    public static AdMobController Instance { get; } = new AdMobController();

    bool interstitialLoaded;

    public static void CheckGoogleplayservices()
    {
        Console.WriteLine("Ads: services available");
        Instance.RequestInterstitial();
    }

    public bool IsRewardedAdReady() => true;
    public bool IsInterstitialReady() => interstitialLoaded;
    public void RequestInterstitial() => interstitialLoaded = true;

    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        Console.WriteLine("Ads: interstitial shown");
    }

    public void ShowRewardedAd()
    {
        Console.WriteLine("Ads: rewarded ad watched");
        AdsController.Instance.RewardPlayer();
    }
}
