/*
 * Gives each test a freshly started game. Begin resets the engine, prefs, input, platform, ad
 * mocks and static flags, captures console output and starts the host. Play sends text commands to
 * the host and returns only what they printed. Tests run one at a time since this state is global.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game for each test, driven through the example's commands.
/// </summary>
public abstract class Session
{
    StringWriter output;

    protected Session()
    {
        Begin();
    }

    protected void Begin()
    {
        // The resets and the output capture come before Host.Start, so the new game sees these
        // values and its startup prints are caught.
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Input.keys.Clear();
        Application.hasQuit = false;
        Application.platform = RuntimePlatform.LinuxPlayer;
        AdColony.available = AdColony.shown = AdMobAndroid.available = Advertisement.available = true;
        Advertisement.result = ShowResult.Finished;
        XPSettings.isBoughtVersion = false;
        XPBannerAds.Instance = null;
        typeof(XPBannerAds).GetField("admobCalled", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        HttpClient.DefaultProxy = new WebProxy("127.0.0.1", 1);
        UnityEngine.Random.InitState(1);
        output = new StringWriter();
        Console.SetOut(output);
        Host.Start();
    }

    protected string Play(params string[] commands)
    {
        // Remembers how much was written so far: with 120 characters already captured, only the
        // text from index 120 on is returned.
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands)
            Host.Do(command);
        return output.ToString().Substring(start);
    }

    protected string Ride()
    {
        return Play("wait 0.1", "load SkatePark", "wait 0.1", "call GameManager StartGame", "wait 0.2");
    }

    protected static string[] Lines(string played, string prefix)
    {
        // Trimming drops carriage returns and indentation before the prefix test.
        return played.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(prefix)).ToArray();
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static Rigidbody Board
    {
        get { return Find("F1").GetComponent<Rigidbody>(); }
    }
}
