// Stand-in for Unity's application, input, player prefs, logging and audio listener.
// Input and the platform are set by the host; PlayerPrefs.Save writes them to a file in the working folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer, Android, IPhonePlayer
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate;
        public static bool hasQuit;

        public static void LoadLevel(string name)
        {
            Engine.Load(name);
        }

        /// <summary>
        /// Loads at once and returns nothing, unlike Unity, which loads in the background and
        /// returns an AsyncOperation.
        /// </summary>
        public static void LoadLevelAsync(string name)
        {
            Engine.Load(name);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opening " + url);
        }

        /// <summary>
        /// Only sets hasQuit, which ends the host's read loop; Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            hasQuit = true;
        }
    }

    public enum KeyCode
    {
        W, A, D, UpArrow, LeftArrow, RightArrow
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool clicked;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && clicked;
        }
    }

    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs = Read();

        static Dictionary<string, string> Read()
        {
            Dictionary<string, string> read = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                    read[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
            return read;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        /// <summary>
        /// Parses the stored string, so a "7" saved with SetString reads back as 7. Unity keeps
        /// ints and strings apart.
        /// </summary>
        public static int GetInt(string key)
        {
            int value;
            return int.TryParse(GetString(key), out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value.ToString();
        }

        public static string GetString(string key)
        {
            string value;
            return prefs.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pref in prefs)
                lines.Add(pref.Key + "\t" + pref.Value);
            File.WriteAllLines(file, lines);
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild;

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
