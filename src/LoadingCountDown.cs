/*
 * Loads the level in XPSettings.CurrentLevelToLoad asynchronously, unless the upgrade panel is
 * shown instead.
 */
using UnityEngine;

public class LoadingCountDown : MonoBehaviour {
	public GameObject upgradePanel;
	private int timer = 4;
	
	
	void Start () {
		if(XPSettings.isBoughtVersion||PlayerPrefs.GetInt("Unlock")==1){
			Application.LoadLevelAsync(XPSettings.CurrentLevelToLoad);
		}
		else{		
			// Range(0,10) yields 0 to 9, so about one start in ten off Android shows the panel and
			// loads nothing.
			if(Random.Range(0,10) == 9 && Application.platform != RuntimePlatform.Android){
				upgradePanel.SetActive(true);
			}
			else{
				Application.LoadLevelAsync(XPSettings.CurrentLevelToLoad);
			}
		}
		
	}
	
	
}
