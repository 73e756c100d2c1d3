// Stand-in for the mobile ads plugin: prints what it is asked to do and keeps just the state the
// game reads (IsInited; a banner's IsLoaded, loaded as soon as it is created, and IsOnScreen).
using System;
using UnityEngine;

public enum GADBannerSize { BANNER }

public static class GoogleMobileAd
{
    public static bool IsInited;

    public static void Init()
    {
        IsInited = true;
        Console.WriteLine("Ads: init");
    }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        Console.WriteLine("Ads: banner " + size + " created at " + anchor);
        return new GoogleMobileAdBanner();
    }

    public static void LoadInterstitialAd() => Console.WriteLine("Ads: interstitial loaded");
    public static void ShowInterstitialAd() => Console.WriteLine("Ads: interstitial shown");
    public static void StartInterstitialAd() => Console.WriteLine("Ads: interstitial loaded and shown");
}

public class GoogleMobileAdBanner
{
    public bool IsLoaded => true;
    public bool IsOnScreen { get; private set; }

    public void Show()
    {
        IsOnScreen = true;
        Console.WriteLine("Ads: banner shown");
    }

    public void Hide()
    {
        IsOnScreen = false;
        Console.WriteLine("Ads: banner hidden");
    }
}
