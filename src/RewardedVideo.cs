using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Heyzap;
using Assets.Scripts;
using Assets.Scripts.ui;

/// <summary>
/// The ad button stays disabled until a rewarded video is ready.
/// </summary>
public class RewardedVideo : MonoBehaviour
{
    public float rewardTimer;

    void Start()
    {
        GetComponent<Button>().interactable = false;
        RequestRewardedVideo();
        HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
            // Only a complete view pays 25 gold, and the gold is saved at once. An incomplete view
            // pays nothing.
            if (adState.Equals("incentivized_result_complete"))
            {
                // The user has watched the entire video and should be given a reward.
                User.GoldenScore += 25;
                ScoreManager.SetGold();
            }

            if (adState.Equals("incentivized_result_incomplete"))
            {
                // The user did not watch the complete video and should not be given a
                // reward.
            }
        };
        HZIncentivizedAd.SetDisplayListener(listener);
    }
    // Load AD Content
    public void RequestRewardedVideo()
    {
        HZIncentivizedAd.Fetch();
    }

    public void ShowRewardedVideo()
    {
        HZIncentivizedAd.Show();
        // The shown ad is used up: the button waits for the next one.
        GetComponent<Button>().interactable = false;
    }

    void Update()
    {
        // Polls about every 3 s: it enables the button when an ad is ready and otherwise requests
        // another.
        if (rewardTimer > 3)
        {
            rewardTimer = 0;
            if (HZIncentivizedAd.IsAvailable())
            {
                GetComponent<Button>().interactable = true;
            }
            else
            {
                RequestRewardedVideo();
            }
        }
        else
        {
            rewardTimer += Time.deltaTime;
        }
    }
}
