/*
 * Wraps GoogleMobileAd behind static methods for banners and interstitials, initializing the
 * plugin first where needed. Awake copies the inspector size and anchor into static fields, which
 * ShowBanner reads when it creates the one shared banner.
 */
using System.Collections;
using UnityEngine;

public class HTAdMob : MonoBehaviour
{
    public static GADBannerSize size_s = GADBannerSize.BANNER;
    
    public static TextAnchor anchor_s = TextAnchor.LowerCenter;

    /// <summary>
    /// Starts at -45 so the first TryToShow_AdmobInter call passes early: with the default
    /// 60-second gap, Time.time only needs to exceed 15.
    /// </summary>
    public static float last_time_ads = -45;
    
    public GADBannerSize size = GADBannerSize.BANNER;
    
    public TextAnchor anchor = TextAnchor.LowerCenter;


    private static GoogleMobileAdBanner banner;
    
    private static bool isBannerCreated = false;
    
    void Awake()
    {
	
        anchor_s = anchor;
        size_s = size;
	
    }

    void Start()
    {

        StartCoroutine(ShowBanner());

    }
	
    public static IEnumerator ShowBanner()
    {
        yield return new WaitForSeconds(0.05f);
        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
        }
        yield return new WaitForSeconds(0.05f);
        // Created only once; later calls reuse the same banner.
        if (!isBannerCreated)
        {
            banner = GoogleMobileAd.CreateAdBanner(anchor_s, size_s);
            isBannerCreated = true;
        }
		
        // A banner that has not finished loading is not shown; a later call is needed.
        if (banner.IsLoaded && !banner.IsOnScreen)
        {
            banner.Show();
        }
    }

    public static void HideBanner()
    {
        if (banner != null && banner.IsOnScreen)
        {
            banner.Hide();
        }        
    }

    public static void LoadInterAd()
    {
        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
        }
        GoogleMobileAd.LoadInterstitialAd();
    }

    public static void ShowInterAd()
    {
        GoogleMobileAd.ShowInterstitialAd();
    }

    public static void LoadAndShowInterAd()
    {
        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
        }
        GoogleMobileAd.StartInterstitialAd();
    }

    public static void TryToShow_AdmobInter(float time = 60)
    {
        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
        }
        // Shows only when more than time seconds have passed since this method last started one.
        if (Time.time - last_time_ads > time)
        {
            last_time_ads = Time.time;
            GoogleMobileAd.StartInterstitialAd();
        }
    }
}
