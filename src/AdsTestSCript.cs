/*
 * Exposes parameterless methods that pass straight through to HTAdMob's static banner and
 * interstitial calls, plus a scene switch.
 */
using UnityEngine;

public class AdsTestSCript : MonoBehaviour
{

	public int level;
    // Use this for initialization
	void Start () {
	}

	public void showAds()
	{
		StartCoroutine (HTAdMob.ShowBanner ());
	}
	public void HideAd()
	{
		HTAdMob.HideBanner ();
	}
	public void loadInterAd()
	{
		HTAdMob.LoadInterAd ();
	}
	public void showInterads()
	{
		HTAdMob.ShowInterAd ();	
	}
	public void LoadAndShowAd()
	{
		HTAdMob.LoadAndShowInterAd ();
	}
	public void switchScene()
	{
		// Loads the scene at build index level.
		Application.LoadLevel(level);
	}



}
