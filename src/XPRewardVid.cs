/*
 * Offers a rewarded video on a cooldown and pays in-game money when it completes, trying Unity Ads
 * first and AdColony second. CheckVidTime runs on each enable and sets canShowRewardPanel and the
 * error text from the minutes since the last reward. Update copies that flag onto the panels every
 * frame. A finished Unity Ads video pays through HandleShowResult; an AdColony video pays through
 * the OnVideoFinished callback and the iDoReward coroutine. Each payment restarts the cooldown
 * under the "Vid" key.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class XPRewardVid : MonoBehaviour {
	
	public string rewardCompleteSuccess;
	public string rewardCompleteFail;
	
	public GameObject rewardCompleteText;
	public GameObject rewardNotAvailableText;
	public GameObject rewardIsAvailableText;
	
	public int rewardAmount;
	public int timeToWaitForNextReward;
	
	public GameObject rewardReadyPanel;
	
	public bool canShowRewardPanel = false;
	
	
	private string zoneID = "YOUR_ADCOLONY_ANDROID_ZONE_ID";
	private bool doingReward = false;
	private bool videoFinished = false;
	private bool videoShown = false;
    
    private string error = null;
	

	void OnEnable()
	{
		CheckVidTime();
	}
	
	void OnDisable()
	{
		
	}
	
	void Awake()
	{
		if (Debug.isDebugBuild)
		{
			zoneID = "YOUR_ADCOLONY_TEST_ZONE_ID";
			// Debug builds use the test zone and a one-minute cooldown.
			timeToWaitForNextReward = 1;
		}
	}
	
	void CheckVidTime()
	{
		rewardCompleteText.GetComponent<Text>().text = string.Empty;
		
		int minutesPassed = XPTimeNagging.GetTimeSinceLastAction("Vid");
		// Example: with a 30-minute wait and 10 minutes passed, minutesLeft is 20, and the panel
		// stays hidden with "Come Back in 20 minutes to earn a reward".
		int minutesLeft = timeToWaitForNextReward - minutesPassed;
		
		error = "Come Back in "+minutesLeft+" minutes to earn a reward";

		// -1 means no reward has been recorded yet, so the first reward is available at once.
		if (minutesPassed == -1 || minutesPassed >= timeToWaitForNextReward)
		{
			if (Advertisement.IsReady("rewardedVideo"))
			{
				canShowRewardPanel = true;
			}
			else if (AdColony.IsVideoAvailable(zoneID))
			{
				canShowRewardPanel = true;
			}
			else
			{
				error = "AD Not Ready in . Please Try Again Later";
			}
		}
		else
		{
			canShowRewardPanel = false;
		}
	}
	
	void Update()
	{
		if (canShowRewardPanel)
		{
			rewardReadyPanel.SetActive(true);
			rewardNotAvailableText.SetActive(false);
		}
		else
		{
			rewardNotAvailableText.SetActive(true);
			rewardNotAvailableText.GetComponent<Text>().text = error;
			rewardReadyPanel.SetActive(false);
		}
	}
	
	public void DoReward()
	{
		if (!doingReward)
		{
			ShowRewardedAd();
		}
	}
	
	/// <summary>
	/// On the AdColony path the reward is paid 1 s after the show call, once the video has finished
	/// and only if it was shown. doingReward guards that wait against a second press and is cleared
	/// at its end.
	/// </summary>
	IEnumerator iDoReward()
	{
		doingReward = true;
		yield return new WaitForSeconds(1);
		while (!videoFinished)
			yield return null;
		if (videoShown)
		{
			canShowRewardPanel = false;
			RewardCompleteSuccess();
		}
		doingReward = false;
	}
	
	void OnVideoFinished(bool ad_was_shown)
	{
		videoShown = ad_was_shown;
		videoFinished = true;
	}
    
    void RewardCompleteSuccess()
	{
		int bonus = rewardAmount;
		// Bought versions get double, so a rewardAmount of 100 pays 200.
		if (XPSettings.isBoughtVersion)
		{
			bonus *= 2;
		}
		error = string.Empty;
		
        rewardCompleteText.GetComponent<Text>().text = "Thanks heres $"+bonus.ToString();
      
        GiveCashToUser(bonus);
        canShowRewardPanel = false;
		XPTimeNagging.SetNewTimeReset("Vid");
	}
	
	void GiveCashToUser(int money)
	{
		ConfigurationDirector.Player.Money = ConfigurationDirector.Player.Money + money;
	}
	
	public void ShowRewardedAd()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
		    Advertisement.Show("rewardedVideo", options);
		}
		else if (AdColony.IsVideoAvailable(zoneID))
		{
			// Cleared before showing so that iDoReward waits for this video's callback and not an
			// earlier one's.
			videoFinished = false;
			AdColony.OnVideoFinished = OnVideoFinished;
        	AdColony.ShowVideoAd(zoneID);
			if (!doingReward)
			{
				StartCoroutine(iDoReward());
			}
		}
		else
		{
			rewardCompleteText.GetComponent<Text>().text = "Sorry no video available please try again later";
		}
	}
	
	void HandleShowResult (ShowResult result)
	{
		switch (result) 
		{
		// Only a finished Unity Ads video pays; a skip or failure just shows a message and leaves
		// canShowRewardPanel unchanged.
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
            RewardCompleteSuccess();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			rewardCompleteText.GetComponent<Text>().text = "The ad was skipped before reaching the end";
			break;
		case ShowResult.Failed:
			rewardCompleteText.GetComponent<Text>().text = "Hmmm no ad";
			break;
		}

	}
}
