/*
 * Cycles the attached Text through helpText, showing each entry for five seconds and pausing three
 * seconds after each full pass, for as long as the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class RandomHelpText : MonoBehaviour {
	
	public List<string> helpText;
	private Text t;
	
	void Awake(){
		t = GetComponent<Text>();
	}
	
	void OnEnable(){
		// Started by name so that OnDisable can stop it by the same name.
		StartCoroutine("DoRandomHelpText");
	}
	
	void OnDisable(){
		StopCoroutine("DoRandomHelpText");
	}
	
	IEnumerator DoRandomHelpText(){
		while(true){
			foreach(string s in helpText){
				
				t.text = s;
				yield return new WaitForSeconds(5);
			}
			yield return new WaitForSeconds(3);
		}

	}
	
}
