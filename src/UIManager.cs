/*
 * Switches the game's panels on and off, writes the score lines, stores a new best score in player
 * preferences and shows a short-lived info line. Other code reaches it through the static Instance
 * set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public GameObject hudPanel;
    public GameObject pausePanel;
    public GameObject gameOverPanel;
    public GameObject helpPanel;

    public Text scoreText;
    public Text bestScoreText;
    public Text infoText;

    void Awake()
    {
        Instance = this;
    }

    public void ShowHud()
    {
        hudPanel.SetActive(true);
        pausePanel.SetActive(false);
        gameOverPanel.SetActive(false);
    }

    public void ShowPause()
    {
        pausePanel.SetActive(true);
        hudPanel.SetActive(false);
    }

    /// <summary>
    /// Scores are truncated, so 12.9 shows and compares as 12, and only a higher whole score is
    /// stored as the best.
    /// </summary>
    public void ShowGameOver(float score)
    {
        hudPanel.SetActive(false);
        gameOverPanel.SetActive(true);

        int best = GameManager.Instance.GetBestScore();
        if ((int)score > best)
        {
            best = (int)score;
            PlayerPrefs.SetInt(GameManager.prefHighScoreName, best);
        }

        scoreText.text = "Score : " + (int)score;
        bestScoreText.text = "Best : " + best;
    }

    public void DoHelp(bool on)
    {
        helpPanel.SetActive(on);
    }

    public void ShowInfo(string info)
    {
        // Stopping the pending clear first gives each message its own full 4 seconds: text shown
        // at 0 and replaced at 3 is cleared at 7, not at 4.
        StopCoroutine("ClearInfo");
        infoText.text = info;
        StartCoroutine("ClearInfo");
    }

    IEnumerator ClearInfo()
    {
        yield return new WaitForSeconds(4);
        infoText.text = string.Empty;
    }
}
