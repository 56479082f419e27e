/*
 * Runs the main menu scene and keeps its screens in step with progress saved in PlayerPrefs under
 * the key names held in MyGameConstants. Awake gathers the level buttons from levelParent's
 * children, picks a privacy link and image from the store flags, and shows or hides purchase
 * buttons according to what is already owned. Start plays menu music, binds the settings sliders
 * to the sound manager and grants starting coins on first run. When returning from gameplay, Start
 * reopens level or mission selection according to MyGameConstants.mode. levelCheck and
 * missionCheck hide the lock overlay on every unlocked entry, and both rewarded ads and purchases
 * raise those unlock counts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;

/// <summary>
/// Implements IGSSInAppPurchases so that GSSInAppPurchases can report results back to this instance
/// through PurchaseSuccessful and PurchaseFailed after PurchaseItem or restorePurchases is called
/// with it.
/// </summary>
public class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases
{


    [Header("######### Main Menu Screen Stuff #########")]
    public GameObject PlayButton;
    public GameObject loadingScreenObject;
    public GameObject main_menu_screen;
    public GameObject level_selection;
    public GameObject unlockAllButton;
    public GameObject RemoveAdsButton;
    public GameObject restore; 
    public GameObject rewardedAdsButton;
    public GameObject privacyButton;
    public GameObject inAppSheet;
    

    [Header("######### About Us Screen Stuff #########")]
    public GameObject aboutUs_Dialoug;
    public GameObject aboutUsButton;
    public string aboutUs_text;
    public Text aboutUs_Text_UI; 
    public GameObject[] aboutUsDialoug_InteractiveButtons;

    [Header("######### Rate Us Screen Stuff #########")]
    public GameObject rateUsDialogue;

    [Header("######### Settings Screen Stuff #########")]
    public GameObject settings_Dialoug;
    public Image lowButton;
    public Image mediumButton;
    public Image highButton;
    public Sprite lowButton_ON;
    public Sprite mediumButton_ON;
    public Sprite highButton_ON;
    public Sprite lowButton_OFF;
    public Sprite mediumButton_OFF;
    public Sprite highButton_OFF;
    public string fb_Link;
    public string youTube_Link;
    public string gPlus_Link;
    public string twitterLink;

    [Header("######### Level Selection Screen Stuff #########")]
    [Header("-- No need to assign automatically assigned from Levels Parent --")]
    [SerializeField]
    public GameObject[] level;
    public GameObject levelParent;
    /// <summary>
    /// Assigned in the inspector. missionCheck hides child 0 of each unlocked mission, which is
    /// used as its lock overlay.
    /// </summary>
    public GameObject[] missions;
    /// <summary>
    /// Cached copy of the unlocked level count. It is refreshed from PlayerPrefs by playButton and
    /// levelCheck, with a default of 1.
    /// </summary>
    public int playerPrefUnlockValue;

    [Header("######### Other Important Variables Stuff #########")]
    public bool inLevelSelection;
    /// <summary>
    /// Set in Awake to the latest instance. CheckUnlockWeapons reads levelParent through this
    /// field.
    /// </summary>
    public static Menus_Script_Handler msh;
    /// <summary>
    /// The x position of the level row as it was in Awake. playButton measures its scroll offset
    /// from this value.
    /// </summary>
    float ScrolViewInitPosX;
    /// <summary>
    /// Awake tests these flags in the order vital, gss, titan, whiplash, tgf. The first true flag
    /// selects index 0 to 4 of privacyLinks and privacyImages. If none is set, the inspector values
    /// of the link, sprite and showSocialMediaButtons are kept.
    /// </summary>
    public bool vitalStore;
    public bool gssStore;
    public bool titanStore;
    public bool whiplashStore;
    public bool tgfStore;
    /// <summary>
    /// PurchaseSuccessful treats SKUS[0] as remove ads, SKUS[1] as unlock all, and SKUS[5] as
    /// unlock all weapons. The array must hold at least six entries for that method to run.
    /// </summary>
    public GSSInAppPurchases gssInApp;


	public Slider volumeSilder_ref;
	public Slider musicSilder_ref;
	public bool showSocialMediaButtons;

	public string currentPrivacyLink;
	public string[] privacyLinks;
	public Sprite[] privacyImages;

    public GameObject survivalModeCheck;
    public bool isActionGame;
    public bool isStoryMode;
    public bool isLevelsMode;
    public GameObject weaponSelectionObject;

    public Text mainMenuCashText;
    public Text lSSCashText;
    public Text storeCashText;
    public Text weaponSelectionCashText;

    public GameObject store;
    public GameObject modeSelection;
    public GameObject levelSelection;
    public GameObject missionSelection;
    public GameObject insufficientCoins;

    [Header("######### CLEAR ALL DATA (EDITOR ONLY) #########")]
    public bool clearData;

    void Awake()
    {


        msh = this;
        // The array is rebuilt here so its length always matches the number of level buttons under
        // levelParent.
        level = new GameObject[levelParent.transform.childCount];
        for (int i = 0; i < level.Length; i++)
        {
            level[i] = levelParent.transform.GetChild(i).gameObject;
        }
		AudioListener.volume = 1f;
        // The position is recorded before playButton moves the row, so every later scroll offset
        // starts from the same base.
        ScrolViewInitPosX = levelParent.GetComponent<RectTransform>().localPosition.x;
        // Resets the time scale in case gameplay left it paused. loadScreenDisplay's
        // WaitForSeconds runs on scaled time and would never finish at zero.
        Time.timeScale = 1;

        aboutUs_Text_UI.text = aboutUs_text;


        if (vitalStore)
        {
            currentPrivacyLink = privacyLinks[0];
            privacyButton.GetComponent<Image>().sprite = privacyImages[0];
            showSocialMediaButtons = false;
        }
        else if (gssStore)
        {
            currentPrivacyLink = privacyLinks[1];
            privacyButton.GetComponent<Image>().sprite = privacyImages[1];
            showSocialMediaButtons = true;
        }
        else if (titanStore)
        {
            currentPrivacyLink = privacyLinks[2];
            privacyButton.GetComponent<Image>().sprite = privacyImages[2];
            showSocialMediaButtons = true;
        }
        else if (whiplashStore)
        {
            currentPrivacyLink = privacyLinks[3];
            privacyButton.GetComponent<Image>().sprite = privacyImages[3];
            showSocialMediaButtons = true;
        }
        else if (tgfStore)
        {
            currentPrivacyLink = privacyLinks[4];
            privacyButton.GetComponent<Image>().sprite = privacyImages[4];
            showSocialMediaButtons = false;
        }

        if (privacyButton.GetComponent<Image>() != null)
        {
            // Resizes the button to the pixel size of the sprite chosen above.
            privacyButton.GetComponent<Image>().SetNativeSize();
        }

        // When social links are turned off, every object in the about-us interactive button list
        // is deactivated.
        if (!showSocialMediaButtons)
        {
            for (int i = 0; i < aboutUsDialoug_InteractiveButtons.Length; i++)
            {
                aboutUsDialoug_InteractiveButtons[i].SetActive(false);
            }
        }

        // This is a one-shot request to open the store directly. The key is deleted after use, so
        // the next menu load starts normally.
        if (PlayerPrefs.GetInt(MyGameConstants.goingToStore, 0) == 1)
        {
            store.SetActive(true);
            MyStoreHandler.myStoreInstance.initStore();
            weaponSelectionObject.SetActive(false);
            PlayerPrefs.DeleteKey(MyGameConstants.goingToStore);
        }
         
        CheckUnlockWeapons();

        // The remove-ads button is shown only while ads are still active.
        if (ConsoliGSSUtills.areAdsRemoved())
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }
    }


    /// <summary>
    /// The unlock-all button is hidden only when two things hold: the unlocked level count equals
    /// the number of level buttons, and each weapon flag from 0 to 7 is nonzero. For example, with
    /// 10 levels all unlocked but key "WeaponNumber3" still 0, the button stays visible. The level
    /// count is read with a default of 0 here.
    /// </summary>
    public void CheckUnlockWeapons()
    {
        bool weaponsUnlocked = true;
        for (int i = 0; i < 8; ++i)
        {
            if (PlayerPrefs.GetInt(MyGameConstants.weapon + i, 0) == 0)
            {
                weaponsUnlocked = false;
            }
        }
        if (PlayerPrefs.GetInt(MyGameConstants.unlockedLevels) == msh.levelParent.transform.childCount && weaponsUnlocked != false)
        {
            unlockAllButton.SetActive(false);
        }
        else
        {
            unlockAllButton.SetActive(true);
        }
    }

    /// <summary>
    /// Writes the same coin total to all four cash labels. Call it after any change to the coin
    /// total so every screen agrees.
    /// </summary>
    public void updateCoins()
    {
              
        mainMenuCashText.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
        lSSCashText.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
        storeCashText.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
        weaponSelectionCashText.text = MyStoreHandler.myStoreInstance.getTotalCoins().ToString();
    }

    public void storeDisplay()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        store.SetActive(true);
        MyStoreHandler.myStoreInstance.initStore();
    }

    public void disableStore()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        MyStoreHandler.myStoreInstance.disableStore();
    }


    /// <summary>
    /// Passing true shows the rate dialog and passing false hides it.
    /// </summary>
    public void rateDialogueBtnPressed(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rateUsDialogue.SetActive(show);
    }


    void OnEnable()
    {
        // Paired with OnDisable, so the rewarded ad event only reaches this menu while it is
        // enabled.
        ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
    }
 
    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;
    }

    public void privacyButton_Click()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(currentPrivacyLink);
    }

    // Use this for initialization
    void Start()
    {
		SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);

        ConsoliGSSUtills.showBanner();
        StartCoroutine(loadScreenDisplay());
        // A "Yes" value marks a return from gameplay. Mode 1 reopens level selection and any other
        // mode reopens mission selection. The key is not cleared here; showMainMenuAds deletes it
        // once the loading screen ends.
        if (PlayerPrefs.GetString(MyGameConstants.ComingFromGameplay).Equals("Yes"))
        {
            if (MyGameConstants.mode == 1)
            {
                playButton();
                modeSelection.SetActive(false);
                levelSelection.SetActive(true);
            } else
            {
                playButton();
                modeSelection.SetActive(false);
                missionSelection.SetActive(true);
            }
        }

        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);

		// The sliders are bound before the saved volumes are applied. Volumes that were never
		// saved default to full, 1.
		SoundManager_Script._instance.volumeSilder = volumeSilder_ref;
		SoundManager_Script._instance.musicSilder = musicSilder_ref;


		SoundManager_Script._instance.set_AudioListinerVolume (PlayerPrefs.GetFloat (MyGameConstants.fxVolume, 1f));
		SoundManager_Script._instance.set_AudioListinerMusic (PlayerPrefs.GetFloat (MyGameConstants.musicVolume, 1f));

        // On the first launch the flag is set and the coin total is set to 100. This happens
        // before updateCoins so the labels show the new total right away.
        if (PlayerPrefs.GetInt(MyGameConstants.isFirstTime, 0) == 0)
        {
            PlayerPrefs.SetInt(MyGameConstants.isFirstTime, 1);
            MyStoreHandler.myStoreInstance.setTotalCoins(100);
        }

        updateCoins();
    }

    /// <summary>
    /// Stores a callback in AMenu.reward_call_back and then shows the video. The callback and the
    /// event subscribed in OnEnable both lead to rewardedAdCompleted.
    /// </summary>
    public void showRewardedAd()
    {
        AMenu.reward_call_back = delegate ()
        {
            rewardedAdCompleted();
        };
        ConsoliGSSUtills.showRewardedVideo();
    }

    /// <summary>
    /// Does nothing while the store's inMyStoreRewardedAds flag is set, so a store reward does not
    /// also unlock a level. Otherwise it adds one to the unlocked count (default 1, so 3 becomes
    /// 4), logs the new count and hides the ad button once the count reaches the number of levels.
    /// It then clears the lock overlays.
    /// </summary>
    void rewardedAdCompleted()
    {
        if (!MyStoreHandler.myStoreInstance.inMyStoreRewardedAds)
        {
            PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, PlayerPrefs.GetInt(MyGameConstants.unlockedLevels, 1) + 1);
            CustomAnalytics.logDesignEvent("User Unlocked Level No " + PlayerPrefs.GetInt(MyGameConstants.unlockedLevels, 1) + " from Rewarded Ad");
            if (PlayerPrefs.GetInt(MyGameConstants.unlockedLevels) >= level.Length)
            {
                rewardedAdsButton.SetActive(false);
            }
            levelCheck();
        }
    }


    
    /// <summary>
    /// The ad runs in two steps. A return from gameplay clears the return key and sets
    /// "ChartBoastPart" to 1. The ad with index 1 is shown on the next call, from backButton or the
    /// next loading screen, and the flag is then reset. The check comes before the set, so the call
    /// that arms the flag never shows the ad itself.
    /// </summary>
    void showMainMenuAds()
    {
        if (PlayerPrefs.GetInt("ChartBoastPart") == 1)
        {
            ConsoliGSSUtills.showAd(1);
            PlayerPrefs.SetInt("ChartBoastPart", 0);
        }

        if (PlayerPrefs.GetString(MyGameConstants.ComingFromGameplay).Equals("Yes"))
        {
            PlayerPrefs.DeleteKey(MyGameConstants.ComingFromGameplay);
            PlayerPrefs.SetInt("ChartBoastPart", 1);
        }
    }

    /// <summary>
    /// Shows the loading screen for two seconds of scaled time, then hands over to showMainMenuAds.
    /// </summary>
    IEnumerator loadScreenDisplay()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(2);
        loadingScreenObject.SetActive(false);
        showMainMenuAds();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Escape on the main menu asks for the exit ad, while in level selection it acts as the
        // back button.
        if (!inLevelSelection)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
                ConsoliGSSUtills.showExitAd();
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                backButton();
            }
        }
    }


    // Display About Us Dialoug Box on Main Menu
    public void aboutUsDialoug(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        if (show == true)
        {
            aboutUs_Dialoug.SetActive(true);
        }
        else if (show == false)
        {
            aboutUs_Dialoug.SetActive(false);
        }
    }

    // Display Settings Dialoug Box on Main Menu
    public void settingsDialoug(bool show)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        if (show == true)
        {
            settings_Dialoug.SetActive(true);
        }
        else if (show == false)
        {
            settings_Dialoug.SetActive(false);
        }
    }


    public void playButtonSounds()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
    }

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("User Rated from Main Menu Button");
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public void Dislike()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("User Rated from MainMenu");
        ConsoliGSSUtills.sendFeedbackEmail();
        rateUsDialogue.SetActive(false);
    }

    public void moreAppsButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("User Rated from Main Menu Button");
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    public void visitFacebook()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(fb_Link);
    }

    public void visitYoutube()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(youTube_Link);
    }

    public void visitTwitter()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(twitterLink);
    }

    public void visitGooglePlus()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL(gPlus_Link);
    }

    // Loads the Level Selection Screen
    public void playButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        main_menu_screen.SetActive(false);
        level_selection.SetActive(true);
        inLevelSelection = true;
        playerPrefUnlockValue = PlayerPrefs.GetInt(MyGameConstants.unlockedLevels, 1);
        // The row moves 220 units left for each unlocked level after the first. For example, with
        // 4 unlocked levels and a base of 0, x becomes 0 - 220 * 3 = -660.
        levelParent.GetComponent<RectTransform>().localPosition = new Vector3(ScrolViewInitPosX - (220f * (playerPrefUnlockValue - 1)), 0, 0);
        // Level locks are refreshed first and mission locks second; both read their counts from
        // PlayerPrefs.
        level_selection_initaliztion();
        mission_selection_initaliztion();
    }

    public void changeQuality_Settings(int quality)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Choice 1 selects quality index 1, choice 2 selects index 3 and choice 3 selects index 5.
        // Passing false to SetQualityLevel skips Unity's expensive changes. VSync is off for every
        // choice, and anti-aliasing is 2 only on high. Any other value changes neither quality nor
        // sprites.
        switch (quality)
        {
            case 1:
                QualitySettings.SetQualityLevel(1, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;
                lowButton.sprite = lowButton_ON;
                mediumButton.sprite = mediumButton_OFF;
                highButton.sprite = highButton_OFF;
                break;
            case 2:
                QualitySettings.SetQualityLevel(3, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 0;
                lowButton.sprite = lowButton_OFF;
                mediumButton.sprite = mediumButton_ON;
                highButton.sprite = highButton_OFF;
                break;
            case 3:
                QualitySettings.SetQualityLevel(5, false);
                QualitySettings.vSyncCount = 0;
                QualitySettings.antiAliasing = 2;
                lowButton.sprite = lowButton_OFF;
                mediumButton.sprite = mediumButton_OFF;
                highButton.sprite = highButton_ON;
                break;
        }
    }



    public void RestoreButtonClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Passes this instance as the receiver, so restored items are reported through the
        // IGSSInAppPurchases methods below.
        GSSInAppPurchases.restorePurchases(this);
    }


    public void level_selection_initaliztion()
    {
        Time.timeScale = 1;
        // Here the unlocked count is read with a default of 0, and the rewarded ad button is
        // hidden once every level is unlocked.
        if (PlayerPrefs.GetInt(MyGameConstants.unlockedLevels) >= level.Length)
        {
            rewardedAdsButton.SetActive(false);
        }
        CustomAnalytics.logDesignEvent("Showing Level Selection Screen");
        levelCheck();
    }

    public void mission_selection_initaliztion()
    {
        Time.timeScale = 1;
        CustomAnalytics.logDesignEvent("Showing mission Selection Screen");
        missionCheck();
    }

    /// <summary>
    /// Hides child 0, the lock overlay, of the first N levels, where N defaults to 1 so the first
    /// level is always open. Once more than 4 levels are unlocked, children 0 and 2 of the survival
    /// button are hidden too. playSurvivalMode tests that same child 0.
    /// </summary>
    public void levelCheck()
    {
        playerPrefUnlockValue = PlayerPrefs.GetInt(MyGameConstants.unlockedLevels, 1);

        for (int i = 0; i < playerPrefUnlockValue; i++)
        {
            level[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        if (playerPrefUnlockValue > 4)
        {
            survivalModeCheck.transform.GetChild(0).gameObject.SetActive(false);
            survivalModeCheck.transform.GetChild(2).gameObject.SetActive(false);
        }
    }

    public void missionCheck()
    {
        // The unlocked mission count defaults to 1, so the first mission's overlay is always
        // hidden.
        for (int i = 0; i < PlayerPrefs.GetInt(MyGameConstants.unlockedMissions, 1); i++)
        {
            missions[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void playSurvivalMode()
    {
        // Survival mode loads only after levelCheck has hidden this overlay, which needs more than
        // 4 unlocked levels. Scene 3 is loaded by build index.
        if (!survivalModeCheck.transform.GetChild(0).gameObject.activeSelf)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            loadingScreenObject.SetActive(true);
            SceneManager.LoadScene(3);
        }
    }

    public void PlayLevel(GameObject lockOverlay)
    {
        // This ad call runs before the lock check, so it also fires when a locked level is tapped.
        ConsoliGSSUtills.showAd(5);

        if (!lockOverlay.activeSelf)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            // Records that levels mode is active. The static mode survives the scene load and
            // Start reads it when the player comes back.
            MyGameConstants.mode = 1;
            isLevelsMode = true;
            isStoryMode = false;
            // Only level 1 loads a scene straight away. On its first play, scene 4 loads once and
            // the cutscene flag is set; later plays load scene 2. Every other level opens weapon
            // selection instead.
            if (PlayerPrefs.GetInt(MyGameConstants.currentLevel) == 1)
            {
                loadingScreenObject.SetActive(true);
                 
                if (PlayerPrefs.GetInt(MyGameConstants.preGameCutsceneForLevels, 0) == 0)
                {
                    PlayerPrefs.SetInt(MyGameConstants.preGameCutsceneForLevels, 1);
                    SceneManager.LoadScene(4);
                }
                else
                {
                    SceneManager.LoadScene(2);
                }
            }
            else
            {
                // The held weapon index is read with a default of 0, so a player with no saved
                // weapon starts on the first one.
                weaponSelectionObject.GetComponent<WeaponSelection_Handler>().WeaponNumberChecker = PlayerPrefs.GetInt(MyGameConstants.weaponHolding, 0);
                // The weapon carousel is stepped back to the first weapon, then right once per
                // index of the held weapon so it opens on the weapon the player holds.
                while (weaponSelectionObject.GetComponent<WeaponSelection_Handler>().shownId > 0)
                {
                    weaponSelectionObject.GetComponent<WeaponSelection_Handler>().moveState("Left");
                }
                for (int i = 0; i < weaponSelectionObject.GetComponent<WeaponSelection_Handler>().WeaponNumberChecker; ++i)
                {
                    weaponSelectionObject.GetComponent<WeaponSelection_Handler>().moveState("Right");
                }
                weaponSelectionObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Unlike PlayLevel, this always goes to weapon selection, sets mode 2 and shows no ad. It
    /// lines up the weapon carousel the same way.
    /// </summary>
    public void PlayMission(GameObject lockOverlay)
    {
        if (!lockOverlay.activeSelf)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            MyGameConstants.mode = 2;
            isLevelsMode = false;
            isStoryMode = true;
            weaponSelectionObject.GetComponent<WeaponSelection_Handler>().WeaponNumberChecker = PlayerPrefs.GetInt(MyGameConstants.weaponHolding, 0);
            while (weaponSelectionObject.GetComponent<WeaponSelection_Handler>().shownId > 0)
            {
                weaponSelectionObject.GetComponent<WeaponSelection_Handler>().moveState("Left");
            }
            for (int i = 0; i < weaponSelectionObject.GetComponent<WeaponSelection_Handler>().WeaponNumberChecker; ++i)
            {
                weaponSelectionObject.GetComponent<WeaponSelection_Handler>().moveState("Right");
            }
            weaponSelectionObject.SetActive(true);
        }
    }

    /// <summary>
    /// PlayLevel reads this key to decide between the level 1 scene path and weapon selection. The
    /// level number must be stored before PlayLevel runs.
    /// </summary>
    public void selectedLevel(int levelNumber)
    {
        PlayerPrefs.SetInt(MyGameConstants.currentLevel, levelNumber);
    }

    public void backButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        main_menu_screen.SetActive(true);
        level_selection.SetActive(false);
        inLevelSelection = false;
        // Progress may have changed on the selection screens, so the unlock-all button is
        // re-evaluated when returning to the main menu.
        CheckUnlockWeapons();
        showMainMenuAds();
    }

    public void unlockAllButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // SKUS[1] is the unlock-all product that PurchaseSuccessful handles.
        handlerIAPItem(gssInApp.SKUS[1].ID);
    }

    public void RemoveAdsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        handlerIAPItem(gssInApp.SKUS[0].ID); 
    }

    public void handlerIAPItem(string id)
    {
        // Passes this instance as the receiver, so the outcome arrives later through
        // PurchaseSuccessful or PurchaseFailed and not as a return value.
        GSSInAppPurchases.PurchaseItem(id, this);
    }    

    /// <summary>
    /// A failed purchase changes no state here; it only writes a log line.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
        if (gssInApp.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }

        // Cancel messages are logged only for SKU 0 and SKU 1, the two products the menu asks for.
        if (gssInApp.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }
    }
    /// <summary>
    /// Each SKU check runs independently, so an Id matching none of them does nothing. Unlock all
    /// sets the level and mission counts to their array lengths, sets weapons 0 to 7, removes ads
    /// and hides both purchase buttons. It then reruns level initialization, which clears the lock
    /// overlays and hides the rewarded ad button.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(gssInApp.SKUS[0].ID))
        {
            CustomAnalytics.logDesignEvent("Remove Ads In Apps Purchased Successfully");
            ConsoliGSSUtills.removeAds();
            RemoveAdsButton.SetActive(false);
        }

        if (Id.Equals(gssInApp.SKUS[1].ID))
        {
            CustomAnalytics.logDesignEvent("Unlock All In Apps Purchased Successfully");
            PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, level.Length);
            PlayerPrefs.SetInt(MyGameConstants.unlockedMissions, missions.Length);
            for (int i = 0; i < 8; ++i)
            {
                PlayerPrefs.SetInt(MyGameConstants.weapon + i, 1);
            }

            ConsoliGSSUtills.removeAds();
            unlockAllButton.SetActive(false);
            RemoveAdsButton.SetActive(false);
            level_selection_initaliztion();
        }
        // The weapons-only product sets the same eight weapon flags as unlock all but leaves the
        // level and mission counts unchanged.
        if (Id.Equals(gssInApp.SKUS[5].ID))
        {
            CustomAnalytics.logDesignEvent("In Apps Purchased Successfully: Unlock All Weapons");
            for (int i = 0; i < 8; ++i)
            {
                PlayerPrefs.SetInt(MyGameConstants.weapon + i, 1);
            }
            unlockAllButton.SetActive(false);
        }
        
    }
}

/// <summary>
/// Holds the PlayerPrefs key names shared between the menu and other scenes, plus the static mode
/// value.
/// </summary>
public class MyGameConstants
{
    public static string currentLevel = "Selected_level";
    public static string unlockedLevels = "unlockLevel";
    public static string unlockedMissions = "unlockMissions";

    /// <summary>
    /// Not saved to PlayerPrefs. It keeps its value across scene loads only while the app runs: 1
    /// means levels and 2 means missions.
    /// </summary>
    public static int mode = 1;

    public static string preGameCutsceneForLevels = "pregameCutScene"; 

    public static string weaponHolding = "currentWeapon";
    /// <summary>
    /// Prefix that is joined with a weapon index from 0 to 7 to form each weapon's unlock key, such
    /// as "WeaponNumber0".
    /// </summary>
    public static string weapon = "WeaponNumber";

    public static string ComingFromGameplay = "Coming_From_GP";
    public static string isFirstTime = "ComingFirst";

    public static string goingToStore = "GoingToStore";

	public static string fxVolume = "savedVolume";
	public static string musicVolume = "savedMusicVolume";

    public static string gernadesQuantity = "GetNades";
    public static string ammoQuantity = "CurrWeap_Ammo";

    public static string healthStatus = "healthState";
    public static string damageState = "damageState";

    public static string godModeState = "gMode";

    public static string walkAnim = "walk";
    public static string jumpAnim = "jump";
    public static string idleAnim = "idle";
}
