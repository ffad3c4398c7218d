/*
 * Counts down each second on the attached Text label, then ends the game, unless the Time
 * preference equals 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountDown : MonoBehaviour {

	public static int time;
	
	Text timeLabel;

    IEnumerator Start()
    {

        if (PlayerPrefs.GetInt("Time") == 1)
        {
            yield break;
        }

        if(Debug.isDebugBuild) {
			time = 11;
		} else {
			time = 60;
		}
		
         timeLabel = GetComponent<Text>();

		// From 60, the label shows 60 down to 0 before time reaches -1.
		while(time > -1) {
	    	timeLabel.text = "Time : " + time;
	    	time -= 1;
			yield return new WaitForSeconds(1);
		}
		
		GameManager.Instance.GameOver();
	}

    public void StartClock()
    {
		
	}
}
