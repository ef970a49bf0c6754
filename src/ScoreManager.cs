/*
 * Sums the total score from PlayerPrefs keys Score0–Score9 and ExtraScore0–ExtraScore9, where
 * missing keys count as 0. Also copies User.GoldenScore to and from the "Gold" key.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;
using Assets.Scripts.ui;

public class ScoreManager : MonoBehaviour
{
    public Text scoreText;

    void Start()
    {
        scoreText.text = "Score: " + GetScore().ToString();
    }

    public int GetScore()
    {
        int result = 0;
        for (int i = 0; i < 10; i++)
        {
            result += PlayerPrefs.GetInt("Score" + i);
        }
        for (int i = 0; i < 10; i++)
        {
            result += PlayerPrefs.GetInt("ExtraScore" + i);
        }
        return result;
    }

    public static void GetGold()
    {
        User.GoldenScore = PlayerPrefs.GetInt("Gold",0);
    }

    public static void SetGold()
    {
        PlayerPrefs.SetInt("Gold", User.GoldenScore);
    }
}
