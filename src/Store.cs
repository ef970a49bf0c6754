/*
 * Shop screen that spends User.GoldenScore on three consumable power-ups and starts in-app
 * purchases through Soomla. Power-up counts live in static fields mirrored to PlayerPrefs by
 * GetSpeedUps and SetSpeedUps, and UpdateBonusesText also saves gold. Bought gold packs arrive as
 * a Soomla currency balance, which Update moves into GoldenScore. Remove-ads and unlock purchases
 * are polled every secTime seconds.
 */
using Assets.Scripts;
using Assets.Scripts.ui;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
	public static int armorCount = 0;
	public static int fastCount = 0;
	public static int superCount = 0;

	private string cItemId;

	public Text armorText;
	public Text fastText;
	public Text superText;
	public Text goldText;
	public float secTime = 2.0f;
	public float totTime = 0f;
	public bool b1 = true,b2 = true;
	public bool buyed;

	// Use this for initialization
	void Start()
	{
		SoomlaStore.StartIabServiceInBg();
		ScoreManager.GetGold();
		GetSpeedUps();
		UpdateBonusesText();
		cItemId = StoreInfo.Currencies[0].ItemId;
		b1 = true;
		b2 = true;
	}

	// Update is called once per frame
	void Update()
	{
		goldText.text = "Gold: " + User.GoldenScore;
		// buyed is set by BuyGold. The whole currency balance is added to gold, then reset to 0 so
		// the next frame does not add it again.
		if(StoreInventory.GetItemBalance(cItemId) > 0 && buyed)
		{
			buyed = false;
			User.GoldenScore += StoreInventory.GetItemBalance(cItemId);
			StoreInfo.Currencies[0].ResetBalance(0,true);
			ScoreManager.SetGold();
		}
		// Polls at most once per secTime (2 s by default) of level time.
		if (Time.timeSinceLevelLoad > totTime)
		{
			CheckIAP_PurchaseStatus();
			totTime = Time.timeSinceLevelLoad + secTime;
		}
	}

	public static void GetSpeedUps()
	{
		armorCount = PlayerPrefs.GetInt("ArmorCount", 0);
		fastCount = PlayerPrefs.GetInt("FastCount", 0);
		superCount = PlayerPrefs.GetInt("SuperCount", 0);
	}

	public static void SetSpeedUps()
	{
		PlayerPrefs.SetInt("ArmorCount", armorCount);
		PlayerPrefs.SetInt("FastCount", fastCount);
		PlayerPrefs.SetInt("SuperCount", superCount);
	}

	public void BuyArmor()
	{
		// Costs are armor 75, speed 50 and super 100 gold; with too little gold nothing changes.
		if (User.GoldenScore >= 75)
		{
			armorCount += 1;
			User.GoldenScore -= 75;
			UpdateBonusesText();
			SetSpeedUps();
		}
	}

	public void BuySpeedUp()
	{
		if (User.GoldenScore >= 50)
		{
			fastCount += 1;
			User.GoldenScore -= 50;
			UpdateBonusesText();
			SetSpeedUps();
		}
	}

	public void BuySuper()
	{
		Debug.Log(User.GoldenScore);
		if (User.GoldenScore >= 100)
		{
			superCount += 1;
			User.GoldenScore -= 100;
			UpdateBonusesText();
			SetSpeedUps();
		}
	}

	void UpdateBonusesText()
	{
		armorText.text = armorCount.ToString();
		fastText.text = fastCount.ToString();
		superText.text = superCount.ToString();
		ScoreManager.SetGold();
	}
    
	public void BuyGold(int count)
	{
		// Only 1000, 5000 and 20000 map to packs; any other count is ignored.
		switch (count)
		{
			case 1000:
				StoreInventory.BuyItem(GoldAssets.ONETHOUSAND_PACK.ItemId);
				buyed = true;
				break;
			case 5000:
				Debug.Log("5000");
				StoreInventory.BuyItem(GoldAssets.FIVETHOUSAND_PACK.ItemId);
				buyed = true;
				break;
			case 20000:
				StoreInventory.BuyItem(GoldAssets.TWENTYTHOUSAND_PACK.ItemId);
				buyed = true;
				break;
		}
	}

	public void BuyRemoveAds()
	{
		StoreInventory.BuyItem("remove_ads");
	}

	public void BuyUnlockAllLevels()
	{
		Debug.Log("Buy Unlock");
		StoreInventory.BuyItem("unlock_all_levels"); 
	}
	void OnDestroy()
	{
		SoomlaStore.StopIabServiceInBg();
	}
	void CheckIAP_PurchaseStatus()
	{
		// b1 and b2 make each purchase take effect once per Store instance.
		if (StoreInventory.GetItemBalance("remove_ads") >= 1 && b1)
		{
			Ads.adsRemoved = true;
			b1 = false;
		}
		if (StoreInventory.GetItemBalance("unlock_all_levels") >= 1 && b2)
		{
			// The unlock purchase is applied by storing Level as 10.
			PlayerPrefs.SetInt("Level", 10);
			b2 = false;
		}
	}
}
