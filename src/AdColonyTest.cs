/*
 * Picks AdColony zone ids for the platform at startup. Load then shows an AdColony video once a
 * saved call counter reaches its threshold, and falls back to an XPBannerAds interstitial when no
 * video is available. The counter lives in PlayerPrefs under "VideoCount" and is reset only when a
 * video is actually shown.
 */
using UnityEngine;
using System.Collections;

public class AdColonyTest : MonoBehaviour {
	string id;
	string zoneId;
	string androidId = "YOUR_ADCOLONY_ANDROID_APP_ID";
	string iosId = "YOUR_ADCOLONY_IOS_APP_ID";
	string androidZoneId = "YOUR_ADCOLONY_ANDROID_ZONE_ID";
	string iosZoneId = "YOUR_ADCOLONY_IOS_ZONE_ID";
	int numberOfTimesBeforeVideo = 1;
	// Use this for initialization
	void Start () 
	{
		id = iosId;
		zoneId = iosZoneId;
		
		// The test zone is set again inside the Android branch because that branch replaces zoneId
		// with the Android zone.
		if (Debug.isDebugBuild)
		{
			zoneId = "YOUR_ADCOLONY_TEST_ZONE_ID";
		}
		
		// Unlocked players return here, so the Android ids and the finish callback are never set
		// for them.
		if (PlayerPrefs.GetInt("Unlock") == 1)
		{
			return;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			zoneId = androidZoneId;
			id = androidId;
			
			if (Debug.isDebugBuild)
			{
				zoneId = "YOUR_ADCOLONY_TEST_ZONE_ID";
			}
		}
		
		AdColony.OnVideoFinished = OnVideoFinished;
	}
	
	
	
	
	IEnumerator VideoLoop()
	{
		yield return new WaitForSeconds(10f);
		while (true)
		{
			
				PlayAVideo(zoneId);
			
			
			
			yield return new WaitForSeconds(600f);
		}
		
	}
	
	
	
	public bool Load()
	{
		
		if (PlayerPrefs.GetInt("Unlock") == 1)
		{
			return true;
		}
		
		// With numberOfTimesBeforeVideo at 1, the first call finds 0, stores 1 and returns false;
		// the next call tries to play, and the count stays put if no video is available.
		int numTimes = PlayerPrefs.GetInt("VideoCount");
		
		if (numTimes < numberOfTimesBeforeVideo)
		{
			
			print ("Not reached video Count, It is "+numTimes);
			numTimes++;
			PlayerPrefs.SetInt("VideoCount", numTimes);
			return false;
		}
		else
		{
			PlayAVideo(zoneId);
		}
		return true;
	}
	
	public void PlayAVideo(string zoneID)
	{
		if(AdColony.IsVideoAvailable(zoneID))
		{
		Debug.Log("Play AdColony Video");
			PlayerPrefs.SetInt("VideoCount", 0);
			PlayerPrefs.Save();
			AdColony.ShowVideoAd(zoneID);
		}
		else
		{
			XPBannerAds.Instance.DisplayInterstial();
			Debug.Log("Video Not Available");
		}
	}
	
	void OnVideoFinished(bool ad_was_shown)
	{
		Debug.Log("On Video Finished");
	}
}
