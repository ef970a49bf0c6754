/*
 * Runs a paced tutorial: while SkipTutorial is unset, tips are shown one at a time with the game
 * paused. Each NextTip hides the current tip, resumes play and shows the next after 7 s. LastTip,
 * PowerUpTip and GoldTip close their tip and save a PlayerPrefs flag so it is not shown again.
 */
using Assets.Scripts;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour
{
    public GameObject[] tips;
    public int index;
    public static bool skipTutorial;
    public static bool skipPowerUp;
    public static bool skipGoldDot;

    void Start()
    {
        // The static flags mirror the saved choices; keys default to 0, meaning not yet seen.
        if (PlayerPrefs.GetInt("SkipTutorial",0) == 1)
        {
           skipTutorial = true;
        }
        else
        {
            skipTutorial = false;
        }

        if (PlayerPrefs.GetInt("SkipPowerUp", 0) == 1)
        {
            skipPowerUp = true;
        }
        else
        {
            skipPowerUp = false;
        }

        if (PlayerPrefs.GetInt("SkipGoldDot", 0) == 1)
        {
            skipGoldDot = true;
        }
        else
        {
            skipGoldDot = false;
        }

        if (!skipTutorial)
        {
            index = 0;
            ShowTip();
        }
    }

    void Update()
    {

    }

    public void ShowTip()
    {
        tips[index].SetActive(true);
        // Pauses the game; the close methods set timeScale back to 1.
        Time.timeScale = 0;
    }

    public void NextTip()
    {
        tips[index].SetActive(false);
        Time.timeScale = 1;
        index++;
        // WaitForSeconds uses scaled time, which is why timeScale is restored before the delay
        // starts.
        StartCoroutine(DelayForTip());
     }

    public void LastTip()
    {
        tips[index].SetActive(false);
        Time.timeScale = 1;
        PlayerPrefs.SetInt("SkipTutorial", 1);
    }

    public void PowerUpTip()
    {
        // tips[3] is the power-up tip and tips[4] the gold-dot tip. Player opens both directly.
        tips[3].SetActive(false);
        Time.timeScale = 1;
        PlayerPrefs.SetInt("SkipPowerUp", 1);
    }

    public void GoldTip()
    {
        tips[4].SetActive(false);
        Time.timeScale = 1;
        PlayerPrefs.SetInt("SkipGoldDot", 1);
    }

    IEnumerator DelayForTip()
    {
        yield return new WaitForSeconds(7f);
        ShowTip();
    }
}
