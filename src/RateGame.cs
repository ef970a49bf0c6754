/*
 * Shows a rate prompt until the player accepts it once. Yes opens the store page, grants 500 gold
 * saved through ScoreManager.SetGold, and stores RateGame = 1 so Start hides the prompt from then
 * on. No only hides it for now.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.ui;

public class RateGame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Debug.Log(PlayerPrefs.GetInt("RateGame",0));
        if (PlayerPrefs.GetInt("RateGame",0) == 1)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Yes()
    {
        Application.OpenURL("market://details?id=com.example.game");
        User.GoldenScore += 500;
        ScoreManager.SetGold();
        PlayerPrefs.SetInt("RateGame", 1);
        gameObject.SetActive(false);
    }

    public void No()
    {
        gameObject.SetActive(false);
    }
}
