/*
 * Keeps the player's coin balance in PlayerPrefs under "totalCoins_Earned" and handles both ways
 * coins and unlocks are obtained: rewarded video ads and in-app purchases through
 * GSSInAppPurchases. One instance is kept across scenes through myStoreInstance. A finished
 * rewarded ad reaches rewardedAdCompleted either through the ConsoliAds shown event or through the
 * AMenu callback set in showRewardedAd, and it pays out only while initStore has switched rewards
 * on. Purchases start in buyInApp or handlerIAPItem with this object as receiver, and
 * PurchaseSuccessful then matches the returned ID against the first eight SKUS entries to grant
 * coins, unlocks or ad removal.
 */
using System;
using UnityEngine;
using com.barsc.gss.consoliads_free;
using UnityEngine.UI;

public class MyStoreHandler : MonoBehaviour, IGSSInAppPurchases
{
	/// <summary>
	/// Holds the last value passed to setTotalCoins; reads go to PlayerPrefs, not to this field.
	/// </summary>
	private int totalCoins;
	/// <summary>
	/// Coins awarded for each level, indexed directly by the level number passed to
	/// assignCoinsPerLevel, so level n needs at least n+1 entries.
	/// </summary>
	[Header("######### Rewards per Level #########")]
	public int[] totalRewardsPerLevel;

	/// <summary>
	/// Coin price of each product, indexed by product number in the check and cost methods.
	/// </summary>
	[Header("######### Cost of Product #########")]
	public int[] costOfProduct;

	/// <summary>
	/// Gate for rewardedAdCompleted: only while true does a finished video add videoReward coins.
	/// </summary>
	[Header("######### Video Ads Rewards and Coins Packs #########")]
	public bool inMyStoreRewardedAds;
	public int videoReward;
	/// <summary>
	/// Coin amounts added by the purchases matching SKUS[2], SKUS[3] and SKUS[4] respectively.
	/// </summary>
	public int firstPack;
	public int secondPack;
	public int thirdPack;


	[Header("######### Store Related Buttons #########")]
	public GameObject RemoveAdsButton;
	public GameObject unlockAllButton;

	public GameObject inAppSheet;

	public static MyStoreHandler myStoreInstance = null;

	/// <summary>
	/// Singleton setup: a newer instance destroys the previous one's GameObject and takes its
	/// place, and the survivor is kept across scene loads.
	/// </summary>
	void Awake()
	{
		if(MyStoreHandler.myStoreInstance == null)
			MyStoreHandler.myStoreInstance = this;
		else if(MyStoreHandler.myStoreInstance != this)
		{
			Destroy(MyStoreHandler.myStoreInstance.gameObject);
			MyStoreHandler.myStoreInstance = this;
		}
		else 
			Destroy(this.gameObject);

		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Subscribes while enabled and unsubscribes in OnDisable, so a disabled store does not receive
	/// the ConsoliAds shown event.
	/// </summary>
	void OnEnable()
	{
		ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
	}
	
	void OnDisable()
	{
		ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;
	}

	public void initStore()
	{
		inMyStoreRewardedAds = true;
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 when the key has never been written, so a new player starts
	/// with 0 coins.
	/// </summary>
	public int getTotalCoins()
	{
		return PlayerPrefs.GetInt("totalCoins_Earned");
	}

	public void disableStore()
	{
		inMyStoreRewardedAds = false;
	}

	/// <summary>
	/// Persists the balance at once; the reward and pack handlers here add to getTotalCoins() and
	/// pass the sum.
	/// </summary>
	public void setTotalCoins(int coins)
	{
		totalCoins = coins;
		PlayerPrefs.SetInt("totalCoins_Earned",totalCoins);
	}

	public int assignCoinsPerLevel(int levelNumber)
	{
		return totalRewardsPerLevel[levelNumber];
	}

	bool returnCheckTotalCoinsForProduct(int productNumber)
	{
		if(getTotalCoins() >= costOfProduct[productNumber])
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Only reports whether the stored balance covers costOfProduct[productNumber], e.g. 300 coins
	/// against a cost of 250 gives true; the balance itself is left unchanged.
	/// </summary>
	public bool buyProduct(int productNumber)
	{
		if(returnCheckTotalCoinsForProduct(productNumber))
		{
			return true;
		}

		return false;
	}
		
	public int returnCostOfProduct(int productNumber)
	{
		return costOfProduct[productNumber];
	}

	/// <summary>
	/// Sets the AMenu callback before showing the video so that completion routes back to
	/// rewardedAdCompleted.
	/// </summary>
	public void showRewardedAd()
	{
		AMenu.reward_call_back = () => rewardedAdCompleted();
		ConsoliGSSUtills.showRewardedVideo();
	}

	/// <summary>
	/// With 200 stored coins and videoReward 50 the balance becomes 250; the coin display is
	/// refreshed even when rewards are switched off.
	/// </summary>
	void rewardedAdCompleted()
	{
		if(inMyStoreRewardedAds)
		{
			CustomAnalytics.logDesignEvent("Rewarded video ad completed now giving reward of "+videoReward+" Coins");
			myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + videoReward);
		}

		Menus_Script_Handler.msh.updateCoins();
	}
		
	/// <summary>
	/// Maps a SKU index to its ID, so temp must be a valid index into SKUS.
	/// </summary>
	public void buyInApp( int temp)
	{
		handlerIAPItem(GSSInAppPurchases.instance.SKUS[temp].ID);
	}

	public void handlerIAPItem(string id)
	{
		// Passes this instance as the IGSSInAppPurchases receiver for the purchase result.
		GSSInAppPurchases.PurchaseItem(id,this);
	}

	/// <summary>
	/// Each SKU test is a separate if, so SKUS needs at least eight entries, and an ID that matched
	/// several entries would grant each of them.
	/// </summary>
	public void PurchaseSuccessful( string Id )
	{
		if(Id.Equals(GSSInAppPurchases.instance.SKUS[0].ID))
		{
			CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Remove Ads");
			ConsoliGSSUtills.removeAds();
			StoreHandler_Wrapper.shw.checkStore();
		}

		if(Id.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
		{
			CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Unlock Everything");
			// Unlocks every level and mission by storing the array lengths as unlocked counts,
			// then asks the menu to refresh them.
			PlayerPrefs.SetInt("unlockLevel",Menus_Script_Handler.msh.level.Length); 
			Menus_Script_Handler.msh.levelCheck();
			PlayerPrefs.SetInt(MyGameConstants.unlockedMissions,Menus_Script_Handler.msh.missions.Length); 
			Menus_Script_Handler.msh.missionCheck();
			ConsoliGSSUtills.removeAds();

			// Marks weapons 0 through 7 as owned by writing 1 under MyGameConstants.weapon plus
			// the index.
			for(int i = 0; i < 8;i++)
			{
				PlayerPrefs.SetInt(MyGameConstants.weapon + i,1);
			}
			StoreHandler_Wrapper.shw.checkStore();

			print("unlockLevel = "+PlayerPrefs.GetInt(MyGameConstants.unlockedLevels));
		}

		if(Id.Equals(GSSInAppPurchases.instance.SKUS[2].ID))
		{
			CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Pack of "+firstPack+" Coins");
			myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + firstPack);
		}

		if(Id.Equals(GSSInAppPurchases.instance.SKUS[3].ID))
		{
			CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Pack of  "+secondPack+" Coins");
			myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + secondPack);
		}

		if(Id.Equals(GSSInAppPurchases.instance.SKUS[4].ID))
		{
			CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Pack of  "+thirdPack+" Coins");
			myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + thirdPack);
		}

		if(Id.Equals(GSSInAppPurchases.instance.SKUS[5].ID))
		{
			CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Unlock All Weapons");
			for(int i = 0; i < 8;i++)
			{
				PlayerPrefs.SetInt(MyGameConstants.weapon + i,1);
			}
			if(StoreHandler_Wrapper.shw != null)
			{
				StoreHandler_Wrapper.shw.checkStore();
			}
			
		}

		if(Id.Equals(GSSInAppPurchases.instance.SKUS[6].ID))
		{
			CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Unlock Levels and Missions Only");
			PlayerPrefs.SetInt(MyGameConstants.unlockedLevels,Menus_Script_Handler.msh.level.Length); 
			print("unlockLevel = "+PlayerPrefs.GetInt(MyGameConstants.unlockedLevels));
			PlayerPrefs.SetInt(MyGameConstants.unlockedMissions,Menus_Script_Handler.msh.missions.Length); 
			print("UnlockedMissions = "+PlayerPrefs.GetInt(MyGameConstants.unlockedMissions));
			Menus_Script_Handler.msh.levelCheck();
			Menus_Script_Handler.msh.missionCheck();
			StoreHandler_Wrapper.shw.checkStore();
		}

		if(Id.Equals(GSSInAppPurchases.instance.SKUS[7].ID))
		{
			CustomAnalytics.logDesignEvent("In Apps Purchased Successfully No Damage");
			PlayerPrefs.SetInt(MyGameConstants.godModeState,1);
			StoreHandler_Wrapper.shw.checkStore();
		}

	}

	/// <summary>
	/// restorePurchases is given this instance as receiver, the same as a new purchase.
	/// </summary>
	public void RestoreButtonClick() 
	{
		GSSInAppPurchases.restorePurchases(this);
	}

	/// <summary>
	/// Logs which SKU failed, then hides inAppSheet whether or not the ID matched any entry.
	/// </summary>
	public void PurchaseFailed( string Id ) 
	{
		if(GSSInAppPurchases.instance.SKUS[0].ID.Equals(Id)) 
		{
			Debug.Log("######################## Remove Ads InApp Canceled ###########################");
		}

		if(GSSInAppPurchases.instance.SKUS[1].ID.Equals(Id)) 
		{
			Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}

		if(GSSInAppPurchases.instance.SKUS[2].ID.Equals(Id)) 
		{
			Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}

		if(GSSInAppPurchases.instance.SKUS[3].ID.Equals(Id)) 
		{
			Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}

		if(GSSInAppPurchases.instance.SKUS[4].ID.Equals(Id)) 
		{
			Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}

		if(GSSInAppPurchases.instance.SKUS[5].ID.Equals(Id)) 
		{
			Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}

		if(GSSInAppPurchases.instance.SKUS[6].ID.Equals(Id)) 
		{
			Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}

		if(GSSInAppPurchases.instance.SKUS[7].ID.Equals(Id)) 
		{
			Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}

		inAppSheet.SetActive(false);
	}




}
