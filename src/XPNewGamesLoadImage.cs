/*
 * Downloads a PNG from XPNewGamesLoadLink's address and, when there is no error, shows it on this
 * object's GUITexture.
 */
using UnityEngine;
using System.Collections;

public class XPNewGamesLoadImage : MonoBehaviour {

	IEnumerator RunImages () {
		WWW www = new WWW (XPNewGamesLoadLink.urlToLoad + ".png");
		yield return www;
		if(www.error == null || www.error == string.Empty)
		{
			GetComponent<GUITexture>().texture = www.texture;
		}
	}
}
