/*
 * Stores timestamps in PlayerPrefs as DateTime.ToBinary strings and reports the whole minutes
 * elapsed since one, so that callers can enforce a cooldown per key.
 */
using System;
using UnityEngine;

public class XPTimeNagging : MonoBehaviour
{
		public static bool isFirstLoad;
		private static DateTime currentDate;
		private static DateTime oldDate;

		void Start ()
		{
				if (!PlayerPrefs.HasKey ("FirstLoad")) {
						PlayerPrefs.SetString ("FirstLoad", DateTime.Now.ToBinary ().ToString ());
						isFirstLoad = true;
				} else {
						isFirstLoad = false;
				}
		}

		public static int GetTimeSinceLastAction (string prefToCheck)
		{
				currentDate = DateTime.Now;
				if (!PlayerPrefs.HasKey (prefToCheck)) {
						return -1;
				}
				DateTime old = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString (prefToCheck)));
				TimeSpan difference = currentDate.Subtract (old);
				print ("Difference: " + difference.Minutes);
				// Absolute total minutes rounded to an int, so 90.6 minutes gives 91, and a clock
				// set back still gives a positive count.
				return Convert.ToInt32 (Mathf.Abs ((float)difference.TotalMinutes));
		}

		static void GivePlayerRandomXP ()
		{
		}

		public static void SetNewTimeReset (string prefToCheck)
		{
				PlayerPrefs.SetString (prefToCheck, DateTime.Now.ToBinary ().ToString ());
				PlayerPrefs.Save ();
		}
}
