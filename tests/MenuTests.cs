/*
 * Checks the main menu scene. This covers start-up audio, banner, coin labels and buttons; the
 * settings, about, rate and link dialogs; level, mission and survival selection; the weapon
 * selection carousel; and coin store and in-app purchase outcomes. Each test starts from Fresh(),
 * seeds PlayerPrefs through MyGameConstants keys, loads scene 1 and drives the menu handler,
 * weapon selection object and store by method name. It then reads active objects, prefs, the Coins
 * total and printed log lines, through which ad and URL calls are observed. Scenes seen here are 1
 * menu, 2 gameplay, 3 survival, 4 pre-game cut scene and 5 story.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
	/// <summary>
	/// Audio child 0 plays music. Children 2, 5 and 6 follow the effects volume, while child 4
	/// stays at 0.3.
	/// </summary>
	static AudioSource Audio(int child) { return Find("audio" + child).GetComponent<AudioSource>(); }

	[Fact]
	public void MenuStartsWithLoadingMusicBannerCoinsVolumesAndButtons()
	{
		Fresh();
		PlayerPrefs.SetFloat(MyGameConstants.fxVolume, 0.4f);
		PlayerPrefs.SetFloat(MyGameConstants.musicVolume, 0.6f);
		Load(1);
		// The loading screen is up at 0.02 s and gone after another 2.1 s. All four cash labels
		// start at 100 coins.
		Do("wait 0.02");
		Assert.True(Active("loadingScreenObject"));
		Assert.Equal("mmSound", Audio(0).clip.name);
		Assert.True(Audio(0).isPlaying);
		Assert.Contains("[Ads] banner shown", Printed);
		foreach (string label in new[] { "mainMenuCashText", "lSSCashText", "storeCashText", "weaponSelectionCashText" })
			Assert.Equal("100", Text(label));
		Assert.Equal(0.4f, Audio(2).volume);
		Assert.Equal(0.3f, Audio(4).volume);
		// With vitalStore off, the privacy button uses its privacy1 sprite and the social button
		// stays visible.
		Assert.Equal("privacy1", Find("privacyButton").GetComponent<Image>().sprite.name);
		Assert.True(Find("facebookButton").activeSelf);
		Assert.True(Active("RemoveAdsButton"));
		Assert.True(Active("unlockAllButton"));
		Do("wait 2.1");
		Assert.False(Active("loadingScreenObject"));
	}

	[Fact]
	public void MenuStartRules_CoinsOnceStoreFlagAdsRemovedEverythingUnlockedAndStoreRequest()
	{
		Fresh();
		// Loading the menu twice still leaves 100 coins, so the starting grant is given once.
		Load(1);
		Load(1);
		Do("wait 0.02");
		Assert.Equal(100, Coins);

		Fresh();
		// Wraps the scene-1 builder so vitalStore is set right after the scene is built. With it
		// on, the privacy link uses variant 0 instead of 1 and the social button is hidden.
		var menu = Engine.Builders[1];
		Engine.Builders[1] = () => { menu(); Find("Menus_Script_Handler").GetComponent<Menus_Script_Handler>().vitalStore = true; };
		Load(1);
		Do("click Menus_Script_Handler privacyButton_Click");
		Assert.Contains("[OpenURL] https://studio.example/privacy/0", Printed);
		Assert.False(Find("facebookButton").activeSelf);

		Fresh();
		// With ads removed, all 25 levels unlocked and weapons 0 to 7 owned, both purchase buttons
		// are hidden. The goingToStore flag opens the store directly and is cleared to 0, and a
		// rewarded video adds 50 coins (100 to 150).
		ConsoliGSSUtills.removeAds();
		PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, 25);
		for (int i = 0; i < 8; i++) PlayerPrefs.SetInt(MyGameConstants.weapon + i, 1);
		PlayerPrefs.SetInt(MyGameConstants.goingToStore, 1);
		Load(1);
		Assert.False(Find("main_menu_screen/RemoveAdsButton").activeSelf);
		Assert.False(Find("main_menu_screen/unlockAllButton").activeSelf);
		Assert.True(Active("store"));
		Assert.Equal(0, PlayerPrefs.GetInt(MyGameConstants.goingToStore, 0));
		Do("wait 0.02", "click MyStoreHandler showRewardedAd");
		Assert.Equal(150, Coins);
	}

	[Fact]
	public void SettingsQualityAndVolumeSliders()
	{
		Fresh();
		Load(1);
		Do("click Menus_Script_Handler settingsDialoug true");
		Assert.True(Active("settings_Dialoug"));
		// Quality option 3 maps to level 5 with antialiasing 2, and option 1 maps to level 1. The
		// high and low button sprites swap between their ON and OFF names.
		Do("click Menus_Script_Handler changeQuality_Settings 3");
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.Equal(2, QualitySettings.antiAliasing);
		Assert.Equal("highButton_ON", Find("highButton").GetComponent<Image>().sprite.name);
		Assert.Equal("lowButton_OFF", Find("lowButton").GetComponent<Image>().sprite.name);
		Do("click Menus_Script_Handler changeQuality_Settings 1");
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal("lowButton_ON", Find("lowButton").GetComponent<Image>().sprite.name);
		// The effects slider feeds audio 5 and 6 and fxVolume; the music slider feeds audio 0 and
		// musicVolume.
		Do("click volumeSilder_ref value 0.25", "click musicSilder_ref value 0.5");
		Assert.Equal(0.25f, Audio(6).volume);
		Assert.Equal(0.5f, Audio(0).volume);
		Assert.Equal(0.25f, Audio(5).volume);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat(MyGameConstants.fxVolume));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat(MyGameConstants.musicVolume));
		Do("click Menus_Script_Handler settingsDialoug false");
		Assert.False(Active("settings_Dialoug"));
	}

	[Fact]
	public void AboutRateAndLinks()
	{
		Fresh();
		Load(1);
		Do("click Menus_Script_Handler aboutUsDialoug true");
		// The about text is compared word for word.
		Assert.Equal("Made by the studio. Version 1.0", Text("aboutUs_Text_UI"));
		Do("click Menus_Script_Handler aboutUsDialoug false", "click Menus_Script_Handler rateDialogueBtnPressed true");
		Assert.False(Active("aboutUs_Dialoug"));
		Assert.True(Active("rateUsDialogue"));
		// Each link button is verified by the OpenURL line it prints. The privacy link is variant
		// 1 here because vitalStore is off.
		Do("click Menus_Script_Handler rateUSButton", "click Menus_Script_Handler moreAppsButton", "click Menus_Script_Handler visitFacebook",
			"click Menus_Script_Handler visitYoutube", "click Menus_Script_Handler visitTwitter", "click Menus_Script_Handler visitGooglePlus",
			"click Menus_Script_Handler privacyButton_Click");
		foreach (string url in new[] { ConsoliAds.Instance.RateUsURL(), ConsoliAds.Instance.MoreFunURL(), "https://facebook.example/studio",
			"https://youtube.example/studio", "https://twitter.example/studio", "https://plus.example/studio", "https://studio.example/privacy/1" })
			Assert.Contains("[OpenURL] " + url, Printed);
		// Dislike prints the feedback email line and closes the rate dialog.
		Do("click Menus_Script_Handler Dislike");
		Assert.Contains("[Ads] feedback email", Printed);
		Assert.False(Active("rateUsDialogue"));
	}

	[Fact]
	public void SelectionScrollsToNewestLevelAndShowsUnlocks()
	{
		Fresh();
		PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, 5);
		PlayerPrefs.SetInt(MyGameConstants.unlockedMissions, 2);
		Load(1);
		Do("click Menus_Script_Handler playButton");
		Assert.True(Active("level_selection"));
		Assert.False(Active("main_menu_screen"));
		// With five unlocked levels the level list sits at x = -880, locks up to 5 are off and
		// lock 6 is on. Missions 1 and 2 are open and 3 locked, and both survival locks are off.
		Assert.Equal(-880f, Find("levelParent").transform.localPosition.x);
		Assert.False(Find("lock5").activeSelf);
		Assert.True(Find("lock6").activeSelf);
		Assert.False(Find("missionLock2").activeSelf);
		Assert.True(Find("missionLock3").activeSelf);
		Assert.False(Find("survivalLock").activeSelf);
		Assert.False(Find("survivalLock2").activeSelf);
		// The first Escape returns to the main menu, and only a second Escape there shows the exit
		// ad.
		Do("key Escape");
		Assert.True(Active("main_menu_screen"));
		Assert.DoesNotContain("[Ads] exit ad", Printed);
		Do("key Escape");
		Assert.Contains("[Ads] exit ad", Printed);
	}

	[Fact]
	public void StartingALevelMissionOrSurvival()
	{
		Fresh();
		PlayerPrefs.SetInt(MyGameConstants.weaponHolding, 2);
		PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, 3);
		Load(1);
		// Level 4 is locked with three levels unlocked, so PlayLevel does not open weapon
		// selection. Level 3 does, showing the saved weaponHolding 2.
		Do("click Menus_Script_Handler playButton", "click Menus_Script_Handler selectedLevel 4", "click Menus_Script_Handler PlayLevel lock4");
		Assert.False(Active("weaponSelectionObject"));
		Do("click Menus_Script_Handler selectedLevel 3", "click Menus_Script_Handler PlayLevel lock3");
		Assert.True(Active("weaponSelectionObject"));
		Assert.True(Active("weapon2"));
		Assert.Equal(2, Find("weaponSelectionObject").GetComponent<WeaponSelection_Handler>().shownId);
		Assert.True(Menus_Script_Handler.msh.isLevelsMode);
		// PlayMission switches to story mode and sets mode 2. Picking level 1 afterwards still
		// goes to scene 4.
		Do("click Menus_Script_Handler PlayMission missionLock1");
		Assert.True(Menus_Script_Handler.msh.isStoryMode);
		Assert.Equal(2, MyGameConstants.mode);
		Do("click Menus_Script_Handler selectedLevel 1", "click Menus_Script_Handler PlayLevel lock1");
		Assert.Equal(4, Scene);
	}

	[Fact]
	public void StartRules_LevelOneCutSceneOnlyOnceAndSurvivalOnlyWhenUnlocked()
	{
		// On a fresh profile survival stays on scene 1. The first level 1 start goes to scene 4
		// and the next straight to scene 2, so the cut scene plays once. With five levels
		// unlocked, survival loads scene 3.
		Fresh();
		Load(1);
		Do("click Menus_Script_Handler playButton", "click Menus_Script_Handler playSurvivalMode");
		Assert.Equal(1, Scene);
		Do("click Menus_Script_Handler selectedLevel 1", "click Menus_Script_Handler PlayLevel lock1");
		Assert.Equal(4, Scene);
		Load(1);
		Do("click Menus_Script_Handler playButton", "click Menus_Script_Handler PlayLevel lock1");
		Assert.Equal(2, Scene);

		Fresh();
		PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, 5);
		Load(1);
		Do("click Menus_Script_Handler playButton", "click Menus_Script_Handler playSurvivalMode");
		Assert.Equal(3, Scene);
	}

	[Fact]
	public void WeaponSelectionBrowseUnlockGrenadeAndSelect()
	{
		Fresh();
		PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, 2);
		Load(1);
		// Weapon 0 has no left arrow and shows price 50. Moving right takes about 2 s, puts the
		// camera at x = 2 and shows weapon 1 at price 200.
		Do("click Menus_Script_Handler playButton", "click Menus_Script_Handler selectedLevel 2", "click Menus_Script_Handler PlayLevel lock2", "wait 0.1");
		Assert.False(Active("moveLeft"));
		Assert.Equal("50", Text("price"));
		Do("click weaponSelectionObject moveState Right", "wait 2.1");
		Assert.True(Active("moveLeft"));
		Assert.True(Active("weapon1"));
		Assert.Equal(2f, Find("weaponCamera").transform.position.x);
		Assert.Equal("200", Text("price"));
		// With 100 coins the 200-coin weapon fails, showing insufficientCoins and hiding the
		// weapon objects. After topping up to 300, the weapon (200) and a grenade (50) leave 50
		// coins, and weapon 1 becomes both owned and held.
		Do("click weaponSelectionObject unlockWeapon");
		Assert.True(Active("insufficientCoins"));
		Assert.False(Active("weaponsObjects"));
		Do("click weaponSelectionObject backToWeaponSelection");
		Assert.True(Active("weaponsObjects"));
		MyStoreHandler.myStoreInstance.setTotalCoins(300);
		Do("click weaponSelectionObject unlockWeapon", "click weaponSelectionObject buyGrenade");
		Assert.Equal(50, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt(MyGameConstants.weapon + 1));
		Assert.Equal(1, PlayerPrefs.GetInt(MyGameConstants.weaponHolding));
		Assert.Equal("1", Text("grenadeCount"));
		Assert.Equal("50", Text("weaponSelectionCashText"));
		// Selecting in level mode loads gameplay scene 2.
		Do("click weaponSelectionObject selectWeapon");
		Assert.Equal(2, Scene);
	}

	[Fact]
	public void WeaponSelectionRules_EndsOfTheListGrenadeWithoutCoinsAndReopening()
	{
		Fresh();
		PlayerPrefs.SetInt(MyGameConstants.unlockedMissions, 1);
		PlayerPrefs.SetInt(MyGameConstants.weaponHolding, 7);
		Load(1);
		// weaponHolding 7 is the last weapon, so there is no right arrow. With 40 coins, below the
		// 50 grenade price, grenades stay at 0.
		Do("click Menus_Script_Handler playButton", "click Menus_Script_Handler PlayMission missionLock1", "wait 0.1");
		MyStoreHandler.myStoreInstance.setTotalCoins(40);
		Assert.False(Active("moveRight"));
		Do("click weaponSelectionObject buyGrenade");
		Assert.True(Active("insufficientCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt(MyGameConstants.gernadesQuantity));
		// After moving left, visiting the store and reopening the mission, the carousel shows the
		// held weapon 7 again rather than the browsed one. Selecting in mission mode loads scene
		// 5.
		Do("click weaponSelectionObject backToWeaponSelection", "click weaponSelectionObject moveState Left", "click weaponSelectionObject openStore",
			"click Menus_Script_Handler disableStore", "click Menus_Script_Handler PlayMission missionLock1");
		Assert.Equal(7, Find("weaponSelectionObject").GetComponent<WeaponSelection_Handler>().shownId);
		Assert.True(Active("weapon7"));
		Assert.False(Find("weapon6").activeSelf);
		Do("click weaponSelectionObject selectWeapon");
		Assert.Equal(7, PlayerPrefs.GetInt(MyGameConstants.weaponHolding));
		Assert.Equal(5, Scene);
	}

	[Fact]
	public void CoinStoreVideoRewardAndUnpaidPurchases()
	{
		Fresh();
		PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, 2);
		Load(1);
		Do("click Menus_Script_Handler playButton", "click Menus_Script_Handler selectedLevel 2", "click Menus_Script_Handler PlayLevel lock2",
			"click weaponSelectionObject openStore", "click Menus_Script_Handler storeDisplay", "click MyStoreHandler showRewardedAd");
		Assert.False(Active("weaponSelectionObject"));
		Assert.True(Active("store"));
		Assert.Equal(150, Coins);
		Assert.Equal("150", Text("storeCashText"));
		Assert.Equal(2, PlayerPrefs.GetInt(MyGameConstants.unlockedLevels));
		// buyInApp 2 ends canceled and closes the sheet. A click-driven PurchaseSuccessful with
		// coins_500 is expected to leave coins at 150.
		Do("click MyStoreHandler buyInApp 2");
		Assert.Contains("Unlock All(Levels) InApp Canceled", Printed);
		Assert.False(Active("inAppSheet"));
		Assert.Equal(150, Coins);
		Do("click MyStoreHandler PurchaseSuccessful coins_500");
		Assert.Equal(150, Coins);
		Do("click Menus_Script_Handler disableStore", "click Menus_Script_Handler showRewardedAd");
		Assert.Equal(3, PlayerPrefs.GetInt(MyGameConstants.unlockedLevels));
		Assert.Equal(150, Coins);
	}

	[Fact]
	public void StoreRules_PaidAnswersGrantEachProductAndUpdateTheStoreButtons()
	{
		Fresh();
		Load(1);
		var store = MyStoreHandler.myStoreInstance;
		// Direct calls grant each product. 500 plus 3000 coins give 3500, and remove_ads hides the
		// store's remove-ads button. unlock_levels_missions sets 25 levels and 5 missions but
		// keeps unlock-all visible until unlock_all_weapons, and no_damage sets godModeState to 1.
		store.PurchaseSuccessful("coins_500");
		store.PurchaseSuccessful("coins_3000");
		Assert.Equal(3500, Coins);
		store.PurchaseSuccessful("remove_ads");
		Assert.True(ConsoliGSSUtills.areAdsRemoved());
		Assert.False(Find("store/RemoveAdsButton").activeSelf);
		store.PurchaseSuccessful("unlock_levels_missions");
		Assert.Equal(25, PlayerPrefs.GetInt(MyGameConstants.unlockedLevels));
		Assert.Equal(5, PlayerPrefs.GetInt(MyGameConstants.unlockedMissions));
		Assert.True(Find("store/unlockAllButton").activeSelf);
		store.PurchaseSuccessful("unlock_all_weapons");
		Assert.False(Find("store/unlockAllButton").activeSelf);
		store.PurchaseSuccessful("no_damage");
		Assert.Equal(1, PlayerPrefs.GetInt(MyGameConstants.godModeState));

		Fresh();
		Load(1);
		// unlock_everything opens all levels, missions and weapons and hides both store buttons.
		MyStoreHandler.myStoreInstance.PurchaseSuccessful("unlock_everything");
		Assert.False(Find("lock25").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt(MyGameConstants.weapon + 7));
		Assert.False(Find("missionLock5").activeSelf);
		Assert.False(Find("store/unlockAllButton").activeSelf);
		Assert.False(Find("store/RemoveAdsButton").activeSelf);
		// Only log text printed after this point is examined, so lines from earlier loads are
		// ignored. With ads removed, no banner, interstitial or exit ad appears, but the rewarded
		// video still plays.
		int seen = Printed.Length;
		Load(1);
		Do("wait 0.02", "key Escape", "click Menus_Script_Handler PlayLevel lock2", "click MyStoreHandler showRewardedAd");
		string after = Printed.Substring(seen);
		Assert.DoesNotContain("[Ads] banner shown", after);
		Assert.DoesNotContain("[Ads] interstitial", after);
		Assert.DoesNotContain("[Ads] exit ad", after);
		Assert.Contains("[Ads] rewarded video watched", after);
	}

	[Fact]
	public void RewardedAdUnlocksTheNextLevelUntilAllAreOpen()
	{
		Fresh();
		// Starting from 23 unlocked, each menu rewarded video opens one more level, and the button
		// hides once lock25 is open.
		PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, 23);
		Load(1);
		Do("click Menus_Script_Handler playButton", "click Menus_Script_Handler showRewardedAd");
		Assert.False(Find("lock24").activeSelf);
		Assert.True(Find("rewardedAdsButton").activeSelf);
		Do("click Menus_Script_Handler showRewardedAd");
		Assert.False(Find("lock25").activeSelf);
		Assert.False(Find("rewardedAdsButton").activeSelf);
	}

	[Fact]
	public void MenuPurchasesUnpaidChangeNothingPaidUnlock()
	{
		Fresh();
		Load(1);
		// Unpaid clicks log cancellations and restore finds nothing, so buttons, ad state and the
		// level count stay unchanged. Direct PurchaseSuccessful calls on the menu handler then
		// apply the grants.
		Do("click Menus_Script_Handler RemoveAdsButtonPressed", "click Menus_Script_Handler unlockAllButtonPressed", "click Menus_Script_Handler RestoreButtonClick");
		Assert.Contains("Remove Ads InApp Canceled", Printed);
		Assert.Contains("Unlock All(Levels) InApp Canceled", Printed);
		Assert.Contains("[Store] nothing to restore", Printed);
		Assert.True(Active("RemoveAdsButton"));
		Assert.True(Active("unlockAllButton"));
		Assert.False(ConsoliGSSUtills.areAdsRemoved());
		Assert.Equal(1, PlayerPrefs.GetInt(MyGameConstants.unlockedLevels, 1));
		Menus_Script_Handler.msh.PurchaseSuccessful("remove_ads");
		Assert.False(Active("RemoveAdsButton"));
		Menus_Script_Handler.msh.PurchaseSuccessful("unlock_everything");
		Assert.False(Active("unlockAllButton"));
		Assert.Equal(25, PlayerPrefs.GetInt(MyGameConstants.unlockedLevels));
		Assert.Equal(5, PlayerPrefs.GetInt(MyGameConstants.unlockedMissions));
		Assert.Equal(1, PlayerPrefs.GetInt(MyGameConstants.weapon + 0));
		Assert.False(Find("lock25").activeSelf);
	}
}
