using Assets.Scripts.ui;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.mde
{
    /// <summary>
    /// The level's interface: hearts, GameOverPanel (also the pause panel), the win panel, the
    /// power-up name and countdown badges, and the buttons that spend power-ups bought in the Store.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public GameObject[] HealthSprites;
        public GameObject GameOverPanel;
        public GameObject WinPanel;
        public Text PowerUpText;
        public UIPowerUp[] PowerUpTimers;

        public void InitParams()
        {
            for (var i = 0; i < HealthSprites.Length; i++)
                HealthSprites[i].SetActive(i < User.Health);
            GameOverPanel.SetActive(false);
            WinPanel.SetActive(false);
            GameManager.continueLevel = false;
            User.ExtraScore = 0;
            ScoreManager.GetGold();
            Store.GetSpeedUps();
        }

        public void ShowPause()
        {
            GameOverPanel.SetActive(true);
            Time.timeScale = 0;
        }

        public void OnResumeClick()
        {
            GameOverPanel.SetActive(false);
            Time.timeScale = 1;
        }

        /// <summary>
        /// After a continued win the extra score is kept under the level's index.
        /// </summary>
        public void ShowGameOver()
        {
            GameOverPanel.SetActive(true);
            if (GameManager.continueLevel)
                PlayerPrefs.SetInt("ExtraScore" + (GameManager.Level - 1), User.ExtraScore);
        }

        /// <summary>
        /// GameManager.Level is still the level played; its score is kept under its index.
        /// </summary>
        public void ShowGameWin()
        {
            WinPanel.SetActive(true);
            Time.timeScale = 0;
            PlayerPrefs.SetInt("Score" + (GameManager.Level - 1), User.Score);
        }

        /// <summary>
        /// The unlocked level only rises.
        /// </summary>
        public void SetLevel()
        {
            if (PlayerPrefs.GetInt("Level") < User.Level)
                PlayerPrefs.SetInt("Level", User.Level);
        }

        public void ShowPowerUp(float time, PowerUps kind)
        {
            foreach (var timer in PowerUpTimers)
                if (timer.PowerUp == kind)
                    timer.ResetRespawnTimer(time);
        }

        public void ShowPowerUpText(PowerUps kind)
        {
            PowerUpText.text = kind.ToString();
        }

        /// <summary>
        /// The win panel's Continue button: later dots count as extra score.
        /// </summary>
        public void OnContinueClick()
        {
            GameManager.continueLevel = true;
            WinPanel.SetActive(false);
            Time.timeScale = 1;
        }

        public void OnArmorClick()
        {
            UseBought(ref Store.armorCount, PowerUps.Armor);
        }

        public void OnFastClick()
        {
            UseBought(ref Store.fastCount, PowerUps.Fast);
        }

        public void OnSuperClick()
        {
            UseBought(ref Store.superCount, PowerUps.Super);
        }

        private static void UseBought(ref int count, PowerUps kind)
        {
            if (count <= 0)
                return;

            count--;
            Store.SetSpeedUps();
            GameManager.ApplyPowerUps(kind);
        }
    }
}
