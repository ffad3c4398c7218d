/*
 * Keeps the player's money as an integer preference named Money, defaulting to zero.
 */
using UnityEngine;

public class ConfigurationDirector
{
    public class Player
    {
        public static int Money
        {
            get { return PlayerPrefs.GetInt("Money"); }
            set { PlayerPrefs.SetInt("Money", value); }
        }
    }
}
