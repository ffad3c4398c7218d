/*
 * Acts as the scene controller reached through the static Instance. Awake resets the static
 * started and ended flags and finds the player. Start freezes time until StartGame runs. Pausing,
 * game over and menu exits change Time.timeScale alongside UIManager screens and ads.
 */
using UnityEngine;
using System.Collections;
using VacuumShaders.TerrainToMesh;

using UnityEngine.Advertisements;

using UnityEngine.UI;


public class GameManager: MonoBehaviour
{

    public delegate void BellRang();

    /// <summary>
    /// Set in Awake to the last GameManager awakened; scripts such as CountDown reach the manager
    /// through it.
    /// </summary>
    public static GameManager Instance;

    public static event BellRang OnBellRang;

    public GameObject Player;

    public static bool hasGameStarted = false;
    public static bool hasGameEnded = false;

    public static string prefHighScoreName = "score";
    public static int maxNumberOfExplosionsOnScreenAtOnce = 10;
    public bool quickStart;
    public bool noSound;
    public static bool unlimitedTime;
    public static bool isPaused;

    public static int timesVidCalled;

    public int collectedMoney;

    private bool helpOn;

    XPPostAch gc;

    void Awake()
    {

        hasGameStarted = false;
        hasGameEnded = false;

        Instance = this;
        gc = GetComponent<XPPostAch>();

        Player = GameObject.Find("F1");
    }

    public void ReloadGame()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }

    void Start()
    {

        if(noSound)
        {
            AudioListener.volume = 0;
        }

        // A scale of zero halts physics and scaled-time coroutines until iStartGame or UnPauseGame
        // sets it back to 1.
        Time.timeScale = 0;
        Application.targetFrameRate = 30;
    }

    

    public void LoadStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorralio.goatpro");
    }

    public void StartGame()
    {
            StartCoroutine(iStartGame());
    }

    IEnumerator iStartGame()
    {

        // Time must be unfrozen before the wait below, because WaitForSeconds uses scaled time and
        // would never finish at zero.
        Time.timeScale = 1;
        XPBannerAds.Instance.AdmobShowBannerAd(false);
        UIManager.Instance.ShowHud();
        yield return new WaitForSeconds(0.1f);
        hasGameStarted = true;

        // Help opens on the first start only; storing 1 keeps it closed later.
        if (PlayerPrefs.GetInt("Help") == 0)
        {
            ToggleHelp();
            PlayerPrefs.SetInt("Help", 1);
        }

        XPBannerAds.Instance.RequestInterstial();



    }

    public void PauseGame()
    {
        isPaused = true;
        Debug.Log("Game Paused");
        // Pause and game over use a near-zero scale rather than exactly zero.
        Time.timeScale = 0.000001f;
        UIManager.Instance.ShowPause();
    }

    public void UnPauseGame()
    {

        // Unpausing before any start goes through StartGame, so help setup and the delayed
        // hasGameStarted flag still happen.
        if (!hasGameStarted)        
            StartGame();

        isPaused = false;
        Time.timeScale = 1;
        UIManager.Instance.ShowHud();
    }

    public void GameOver()
    {

        XPBannerAds.Instance.AdmobShowBannerAd(true);
        // The interstitial shows only when a VIDS object exists and its AdColonyTest Load returns
        // false.
        if (GameObject.Find("VIDS") != null)
        {
            if (!GameObject.Find("VIDS").GetComponent<AdColonyTest>().Load())
            {

                XPBannerAds.Instance.DisplayInterstial();
            }
        }


        float score = Player.GetComponent<StuntDetect>().score;
        UIManager.Instance.ShowGameOver(score);
        
        hasGameStarted = false;
        Time.timeScale = 0.000001f;

	}
    
    public void ToggleHelp()
    {
        if(helpOn)
        {
            UIManager.Instance.DoHelp(false);
            helpOn = false;
        }
        else
        {
            UIManager.Instance.DoHelp(true);
            helpOn = true;
        }
    }

    public void CollectCoinsAndAddCash()
    {
        // Each call adds 30 with the bought version or Unlock set to 1, otherwise 10; three calls
        // give 90 or 30.
        if (XPSettings.isBoughtVersion || PlayerPrefs.GetInt("Unlock") == 1) { 
            collectedMoney += 30;
        }
        else
        {
            collectedMoney += 10;
        }
    }

    public void QuitMac()
    {
        Application.Quit();
    }

    public void QuitMenu()
    {
        Time.timeScale = 1;
        XPSettings.CurrentLevelToLoad = "MenuChooseBike";
        Application.LoadLevel("Loader");
    }

    public int GetBestScore()
    {
        if (PlayerPrefs.HasKey(prefHighScoreName))
        {
            return PlayerPrefs.GetInt(prefHighScoreName);
        }
        else
            return 0;
        
    }
}
