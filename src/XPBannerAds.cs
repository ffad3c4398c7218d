/*
 * Singleton that drives AdMob banners and interstitials on Android, plus an AdColony video picked
 * by zone key in RunInter. RunInter rations full-screen ads with two PlayerPrefs counters,
 * "NumOfTimesVideoCalled" and "NumOfTimesFullscreenCalled", and resets each one only after its ad
 * is shown. The interstitial coroutines raise the static interCalled flag for a fixed span, and
 * RunInter skips its interstitial step while it is set. A static flag lets the banner be created
 * once per app run; later calls only show or hide it.
 */
using Prime31;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class XPBannerAds : MonoBehaviour
{
	public static XPBannerAds Instance; 
	
	public string admobAndroidIdBanner = "YOUR_ADMOB_ANDROID_BANNER_ID";
	public string admobAndroidIdInter = string.Empty;
	
	public string admobIOSIdBanner = "YOUR_ADMOB_IOS_BANNER_ID";
	public string admobIOSIdInter = string.Empty;
	
	public string revmobIOS = string.Empty;
	public string revmobAndroid = string.Empty;
	
	public string zoneIdKey = "Ad Zone #1.";
	public int numberOfTimesBeforeFullScreen = 3;
	public int numberOfTimesBeforeVideo = 3;
	
	private static string _revmobIOS;
	private static string _revmobAndroid;
	
	private static bool admobReceived = false;
	private static bool admobCalled = false;
	private static bool iadCalled = false;
	private static bool interCalled = false;
	
	private static readonly Dictionary<string, string> appIds = new Dictionary<string, string>
	{
		{"Android", "YOUR_ANDROID_APP_ID"}, // Add your Android App ID
		{"IOS", "YOUR_IOS_APP_ID"}  // Add your iOS App ID
	};
	
	/// <summary>
	/// Every instance copies the revmob ids to the statics before the singleton check; only the
	/// first one becomes Instance.
	/// </summary>
	void Awake()
	{
		_revmobIOS = revmobIOS;
		_revmobAndroid = revmobAndroid;
		if (Instance == null)
		{
			Instance = this;
			// Keeps the object alive across scene loads, so one instance keeps the banner.
			DontDestroyOnLoad(this);
		}
		
	}
	
	void Start()
	{
		Time.timeScale = 1f;
		AdmobShowBannerAd(true);
	}
	
	
	public void AdmobShowBannerAd(bool show)
	{
		if (Debug.isDebugBuild)
		{
			// Test devices are registered before the banner is created, and only in debug builds.
			AdMobAndroid.setTestDevices(new string[] { "YOUR_TEST_DEVICE_ID_1", "YOUR_TEST_DEVICE_ID_2" } );
		}
		
		if (admobCalled == false)
		{
			Debug.Log("Go Android");
			AdMobAndroid.createBanner(admobAndroidIdBanner, AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
			admobCalled = true;
		}
		
		if (show)
		{
			AdMobAndroid.hideBanner(false); 
		}
		else
		{
			AdMobAndroid.hideBanner(true);
		}
	}
	
	IEnumerator CheckIADandAdmob()
	{
		yield return new WaitForSeconds(2f);
	}
	
	IEnumerator iRunInter()
	{
		// Requests an interstitial every second until one is ready, then shows it and keeps
		// interCalled set for 600 s.
		while(true)
		{
			Debug.Log("trying inter");
			AdMobAndroid.requestInterstitial(admobAndroidIdInter);
			if (AdMobAndroid.isInterstitialReady())
			{	
				interCalled = true;
				AdMobAndroid.displayInterstitial();
				yield return new WaitForSeconds(600); // 10 mins must be this number so we dont spam the player
				interCalled = false;
			}
			else
			{
				
				yield return new WaitForSeconds(1);
			}
		}
	}
	
	public void RequestInterstial()
	{
		AdMobAndroid.requestInterstitial(admobAndroidIdInter);
	}
	
	public void DisplayInterstial()
	{
		if (AdMobAndroid.isInterstitialReady())
			AdMobAndroid.displayInterstitial();
	}
	
	public void RunInter(bool playNow)
	{
		
		if (PlayerPrefs.GetInt("Unlock") == 1)
		{
			return;
		}
		
		
		if (playNow)
		{
			int numOfTimesVidCalled = PlayerPrefs.GetInt("NumOfTimesVideoCalled");
			Debug.Log ("CHECKING Fullscreen video - Times before diplay "+numberOfTimesBeforeVideo+" : current num "+numOfTimesVidCalled);
			// With numberOfTimesBeforeVideo at 3, calls that see 0, 1 and 2 raise the count and go
			// on to the interstitial step. The fourth call tries the video, and if none is
			// available the count stays at 3, so the next call tries again.
			if (numOfTimesVidCalled >= numberOfTimesBeforeVideo)
			{
				Debug.Log("Trying video...");
				if (ADCAdManager.IsVideoAvailableByZoneKey(zoneIdKey))
				{
					Debug.Log ("Playing Video");
					ADCAdManager.ShowVideoAdByZoneKey(zoneIdKey);
					ResetNumberOfTimesOpenedVideo();
					return;
				}
			}
			else
			{
				Debug.Log ("Not reached number of times to play vid or vid not availble... trying revmob");
				numOfTimesVidCalled++;
				PlayerPrefs.SetInt("NumOfTimesVideoCalled", numOfTimesVidCalled);
			}
			
			////////////// Intersitial stuff
			if (!interCalled)
			{
				int numOfTimes = PlayerPrefs.GetInt("NumOfTimesFullscreenCalled");
				Debug.Log ("CHECKING Fullscreen - Times before diplay "+numberOfTimesBeforeFullScreen+" : current num "+numOfTimes);
				// Interstitials are rationed the same way: below the threshold the count goes up
				// and the call ends. At the threshold an interstitial is requested and shown if
				// already ready, and the count resets only when it is shown.
				if (numOfTimes < numberOfTimesBeforeFullScreen)
				{
					Debug.Log ("Not reached number of times to play fullscreen... exiting");
					numOfTimes++;
					PlayerPrefs.SetInt("NumOfTimesFullscreenCalled", numOfTimes);
					return;
				}
				
				Debug.Log("Trying interstisial");
				AdMobAndroid.requestInterstitial(admobAndroidIdInter);
				if (AdMobAndroid.isInterstitialReady())
				{
					AdMobAndroid.displayInterstitial();
					ResetNumberOfTimesOpenedFullScreen();
				}
			}
		}
	}
	
	IEnumerator iRunInterNow()
	{
		Debug.Log("trying inter now");
		yield return new WaitForSeconds(1);
		AdMobAndroid.requestInterstitial(admobAndroidIdInter);
		yield return new WaitForSeconds(1); 
		// Waits 1 s before and 1 s after the request, then shows the interstitial if ready and
		// holds interCalled for 30 s.
		if (AdMobAndroid.isInterstitialReady())
		{
			AdMobAndroid.displayInterstitial();
			Debug.Log("found inter");
			interCalled = true;
			ResetNumberOfTimesOpenedFullScreen();
			yield return new WaitForSeconds(30);
			interCalled = false;
		}
		else
		{
			
			Debug.Log ("No admobInter Calling revmob instead");
			yield return new WaitForSeconds(2);
		}
	}
	
	void ResetNumberOfTimesOpenedFullScreen()
	{
		PlayerPrefs.SetInt("NumOfTimesFullscreenCalled", 0);
	}
	
	void ResetNumberOfTimesOpenedVideo()
	{
		PlayerPrefs.SetInt("NumOfTimesVideoCalled", 0);
	}
}
