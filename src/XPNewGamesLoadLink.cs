/*
 * Downloads a count of available ads, picks one at random, then downloads that ad's
 * platform-specific text file and keeps its text as a link. The GUITexture stays hidden from Awake
 * until both downloads succeed. After that, a touch or click on it opens the link.
 */
using UnityEngine;
using System.Collections;

public class XPNewGamesLoadLink : MonoBehaviour {
	
	
	public static string urlToLoad;
    private string _link;
	
	private string url = "http://ads.example/Ads/numberOfAdsAvailable.txt";
	private string adsFolderUrl = "http://ads.example/Ads/";
	public static int numberOfAdsAvailable = 0;
	
    void Awake(){
		GetComponent<GUITexture>().enabled = false;
	}

    void Update()
    {
	    if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
	       foreach (var touch in Input.touches){
                if (GetComponent<GUITexture>().HitTest (touch.position) ) {
	                if (touch.phase == TouchPhase.Began) {
	                    Pressed();
	                }
	            }
	        }
	    }
	    else{
	        if (Input.GetMouseButtonDown (0) && GetComponent<GUITexture>().HitTest (Input.mousePosition) ){
	            Pressed();
	        }
	    }
	}
	
	IEnumerator Start () {
		WWW www = new WWW (url);
		yield return www;
		print ("ERRRRRRRRRRRRR"+www.error);
		// A request error or non-numeric text ends the coroutine with the texture still hidden.
		if((www.error == null || www.error == string.Empty) && int.TryParse(www.text, out numberOfAdsAvailable))
		{	
			www = null;
			// Integer Range excludes its upper bound, so with 3 ads the file number is 1, 2 or 3.
			int filenameToLoad = Random.Range(1,numberOfAdsAvailable+1);
			urlToLoad = adsFolderUrl+filenameToLoad;
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				www = new WWW (urlToLoad+".txt");
			else
				www = new WWW (urlToLoad+"_android.txt");
			
			yield return www;
			
			if(www.error != null && www.error != string.Empty)
				yield break;
			
			_link = www.text;
			
			GetComponent<GUITexture>().enabled = true;
			// SendMessage calls RunImages on the components of this GameObject.
			SendMessage("RunImages");
		}
	}
  
	private void Pressed(){
		print("LINKSED");
		// _link stays null until the second download succeeds, so earlier presses do nothing.
		if(_link == null)
			return;

		Application.OpenURL(_link);
	}	
}
