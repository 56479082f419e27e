using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


using UnityEngine.UI;

public class Gameplay_Script_Handler : MonoBehaviour {

	[Header ("### Objective Screens and Objective Text ###")]
	public GameObject objective_dailoug;
	public GameObject secObjective_dailoug;
	public string[] objectiveText;
	public string[] secObjective;

	[Header ("### Assign Gameplay Button ###")]
	public GameObject gp_1;
	public GameObject gp_2;
	public GameObject gp_3;

	[Header ("### Loading Screen ###")]
	public GameObject loadingScreenObject;

	[Header ("### Level Paused Dialoug ###")]
	public GameObject pause_dailoug;

	[Header ("### Level Failed Dialoug ###")]
	public GameObject level_fail;

	[Header ("### Level Complete Dialoug ###")]
	public GameObject level_complete;

	[Header ("### Total Levels in Scene ###")]
	[Header ("-- No need to assign levels here automatically assigned on runtime --")]
	[SerializeField]
	private GameObject[] totalLevels;
	public GameObject totalLevels_Parent;

	[Header ("### Other Gameplay Variables ###")]
	public bool level_complete_or_fail_event;
	public bool displayAdsOnce;
	public  bool level_complete_test;
	public  bool level_fail_test;
	public GameObject rate_us_dialoug;
    public int selectedLevel_Prefs;
    public int unlockedLevel_Prefs;

	public bool isActionGame;
	public GameObject 	winterIsComing;
	public GameObject 	destructiveCity;

	public int 			weaponPickUpNumber;

 	public GameObject 	directionalLight;


	public GameObject 	joystick;

	public  GameObject  granade;

	public GameObject sprintButton;

    public GameObject fadeImage;

    public bool isInSurvivalMode;
    public bool isInStoryMode;


    public PlayerWeapons pw;

    public GameObject skipButton;

	public GameObject buyAmmo;
    public Text levelCompleteCash_Text;
 	public Text granadeText;
 
	public int coinPerLevel;

	public static 	Gameplay_Script_Handler gsh;

    public CameraFilterPack_Atmosphere_Rain_Pro rainEffect;
    public CameraFilterPack_TV_BrokenGlass brokenGlassEffect;
    public CameraFilterPack_AAA_Blood_Hit bloodHitEffect;
    public CameraFilterPack_AAA_Blood_Plus bloodHitEffect2;
    public CameraFilterPack_TV_BrokenGlass2 bulletsBrokenGlassEffect;
    void Awake(){
		gsh = this;
		totalLevels = new GameObject[totalLevels_Parent.transform.childCount];
		for (int i = 0; i < totalLevels.Length; i++)
			totalLevels[i] = totalLevels_Parent.transform.GetChild(i).gameObject;
		AudioListener.volume = 1f;
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.playMusic_Sound (SoundManager_Script._instance.gpSound);
		}
        if (!isInSurvivalMode) {
            selectedLevel_Prefs = PlayerPrefs.GetInt(MyGameConstants.currentLevel, 1);
        }


        if (isInSurvivalMode) {
            CustomAnalytics.logLevelStarted("User started playing Survival Mode", "SurvivalMode");
        } else if (isInStoryMode) {
            CustomAnalytics.logLevelStarted("User started playing Story Mode ", selectedLevel_Prefs + "");
        }
         else {
            CustomAnalytics.logLevelStarted("User started playing Compaign Mode ", selectedLevel_Prefs + "");
        }
        ConsoliGSSUtills.hideBanner();
        unlockedLevel_Prefs = PlayerPrefs.GetInt(MyGameConstants.unlockedLevels, 1);
		Time.timeScale 	=  1f;
        PlayerPrefs.SetInt ("ChartBoastPart", 1);
        if (!isInSurvivalMode && !isInStoryMode) {
            if (selectedLevel_Prefs < 4 || selectedLevel_Prefs == 24) {
                winterIsComing.SetActive(true);
            } else if (selectedLevel_Prefs == 4 || selectedLevel_Prefs == 9 || selectedLevel_Prefs == 17 || selectedLevel_Prefs == 19 || selectedLevel_Prefs == 25) {
                winterIsComing.SetActive(true);
                destructiveCity.SetActive(true);
            } else if (selectedLevel_Prefs > 4 && selectedLevel_Prefs != 24) {
                destructiveCity.SetActive(true);
            }
            if (selectedLevel_Prefs <= totalLevels.Length)
                loadNextLevel(selectedLevel_Prefs);
        } else if (!isInSurvivalMode)
        {
            winterIsComing.SetActive(true);
            destructiveCity.SetActive(true);
            if (selectedLevel_Prefs <= totalLevels.Length)
                loadNextLevel(selectedLevel_Prefs);
        }
        StartCoroutine (loadScreenDisplay());



	}
    void Start()
    {
        if (selectedLevel_Prefs == 2 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 8)
        {
                rainEffect.enabled = true;
                if (SoundManager_Script._instance != null)
                {
                    SoundManager_Script._instance.RainEffectSounds();
                }
        }
    }
	public float GetYRotation(){
        if (!isInSurvivalMode) {
            return totalLevels [selectedLevel_Prefs].GetComponent<Level_EventHandler> ().playerSpawnPosition.eulerAngles.y;
        } else
        {
            return 0;
        }
	}

    public void skipButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        totalLevels[selectedLevel_Prefs].GetComponent<Level_EventHandler>().cutScene.SetActive(false);
        if (totalLevels[selectedLevel_Prefs].GetComponent<Level_EventHandler>().cutScenePart2)
        {
            totalLevels[selectedLevel_Prefs].GetComponent<Level_EventHandler>().cutScenePart2.SetActive(false);
        }
        show_all_game_play_buttons();
        initializeObjective_Text();
        skipButton.SetActive(false);
    }

	IEnumerator loadScreenDisplay(){
		loadingScreenObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		loadingScreenObject.SetActive (false);

		if (!isInSurvivalMode && !totalLevels [selectedLevel_Prefs].GetComponent<Level_EventHandler> ().containsCutScene) {
            initializeObjective_Text ();
		} else if (!isInSurvivalMode) {
            totalLevels [selectedLevel_Prefs].GetComponent<Level_EventHandler> ().cutScene.SetActive (true);
			hide_all_game_play_buttons ();
		}
	}
    public void assignNewWaypointGeneral()
    {
        if (!isInSurvivalMode)
        {
            totalLevels[selectedLevel_Prefs].GetComponent<Level_EventHandler>().generalNPC.waypointGroup = totalLevels[selectedLevel_Prefs].GetComponent<Level_EventHandler>().generalWaypoint;
            totalLevels[selectedLevel_Prefs].GetComponent<Level_EventHandler>().generalNPC.walkOnPatrol = false;
            StartCoroutine(delayedAIEnabler(totalLevels[selectedLevel_Prefs].GetComponent<Level_EventHandler>().generalNPC));
        }
    }
    IEnumerator delayedAIEnabler(AI npc)
    {
        npc.enabled = false;
        yield return new WaitForSeconds(0.5f);
        npc.enabled = true;
    }
	public void callEnemyDeath_Handler(){
        totalLevels[selectedLevel_Prefs].GetComponent<Level_EventHandler>().totalEnemies--;
    }
    public void initializeObjective_Text()
    {
        objective_text(objectiveText[selectedLevel_Prefs - 1]);
            objective_dailoug.SetActive(true);


        if (skipButton.activeSelf)
        {
            skipButton.SetActive(false);
        }
	}

    public void noDropAbleWeapon(){
        totalLevels[selectedLevel_Prefs].GetComponent<Level_EventHandler>().noSpawnAbleWeapon.gameObject.SetActive(false);
	}
	public void callEnemyDeathWaveHandler(){
       
        if (!isInSurvivalMode && !isInStoryMode) {
            if (totalLevels[selectedLevel_Prefs].transform.GetChild(2).GetComponent<NPC_WaveManager>().spawned_firstWave == true)
            {
                totalLevels[selectedLevel_Prefs].transform.GetChild(2).GetComponent<NPC_WaveManager>().firstWaveNumberToBeSpawned--;
            }
            else if (totalLevels[selectedLevel_Prefs].transform.GetChild(2).GetComponent<NPC_WaveManager>().spawned_secondWave == true)
            {
                totalLevels[selectedLevel_Prefs].transform.GetChild(2).GetComponent<NPC_WaveManager>().secondWaveNumberToBeSpawned--;
            }
            else if (totalLevels[selectedLevel_Prefs].transform.GetChild(2).GetComponent<NPC_WaveManager>().spawned_thirdWave == true)
            {
                totalLevels[selectedLevel_Prefs].transform.GetChild(2).GetComponent<NPC_WaveManager>().thirdWaveNumberToBeSpawned--;
            }
        }
     
	}

	void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pause_game_play();
        }

        if (level_complete_test)
        {
            level_complete_test = false;
            level_complete_dailoug();
        }
        if (level_fail_test)
        {
            level_fail_test = false;
            level_fail_dailoug();
        }
		
	}

    public void levelComplete_FailStatus(bool completed)
    {
        StartCoroutine(delayedLevelStatus(completed));
    }
    IEnumerator delayedLevelStatus(bool completed)  {
		hide_all_game_play_buttons ();
		yield return new  WaitForSeconds (2f);
		if (NPCRegistry.npcReg.Npcs.Count>0) {
			for (int a = 0; a < NPCRegistry.npcReg.Npcs.Count; a++) {
				Destroy (NPCRegistry.npcReg.Npcs [a].gameObject);
			}
		}
        if (completed == false)
        {
            level_fail_dailoug();
        }
        else if (completed == true)
        {
            level_complete_dailoug();
        }
    }
 
	public void rateUSButton()
	{
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}
       if (isInStoryMode)
        {
            CustomAnalytics.logDesignEvent("User Rated from Gameplay Story Mode");

        }
       else
        {
            CustomAnalytics.logDesignEvent("User Rated from Gameplay Compaign Mode");
        }

        Application.OpenURL (ConsoliAds.Instance.RateUsURL ());


	}
	public void Dislike()
	{
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}
        if (isInStoryMode)
        {
            CustomAnalytics.logDesignEvent("User Disliked this Story Mode");
        }
        else
        {
            CustomAnalytics.logDesignEvent("User Disliked this Compaign Mode");
        }

        ConsoliGSSUtills.sendFeedbackEmail();
	}

	public void hide_all_game_play_buttons(){
		gp_1.SetActive (false);
		gp_2.SetActive (false);
		gp_3.SetActive (false);
	}
	public void show_all_game_play_buttons(){
        if (!level_complete_or_fail_event) {
		gp_1.SetActive (true);
		gp_2.SetActive (true);
		gp_3.SetActive (true);
        }
	}

    void objective_text(string text)
    {
        objective_dailoug.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = text;
    }
    void objective_textSec(int index)
    {
        secObjective_dailoug.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = secObjective[index];
    }
    public void openSecondaryObjective(int index)
    {
        secObjective_dailoug.SetActive(true);
        objective_textSec(index);
    }
	public void Ok_dailoug_pressed(){

		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}
        objective_dailoug.SetActive(false);
        show_all_game_play_buttons();
	
            StartCoroutine(enableEnemies());


    }
	 IEnumerator enableEnemies(){
        yield return new  WaitForSeconds (1f);
        totalLevels[selectedLevel_Prefs].GetComponent<Level_EventHandler>().enableEnemies();
	}
	public void Ok_dailoug_pressedSec(){
		
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}
		secObjective_dailoug.SetActive(false);
	}
	IEnumerator disable_game_play_buttons_on_start(float disable_time){
		
		yield return new WaitForSeconds (disable_time);
		show_all_game_play_buttons ();
	}

	public void pause_game_play(){
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Stop();
            if (selectedLevel_Prefs == 2 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 8)
            {
                SoundManager_Script._instance.StopRainEffectSounds();
            }
		}
		hide_all_game_play_buttons ();
        StartCoroutine(delayedTimeScaler_Pause());
        pause_dailoug.SetActive (true);
		AudioListener.volume = 0f;
		totalLevels [selectedLevel_Prefs].GetComponent<Level_EventHandler> ().fpsPlayer.GetComponent<FPSPlayer> ().invulnerable = true;
	}
    IEnumerator delayedTimeScaler_Pause()
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
        ConsoliGSSUtills.showAd(3);
    }
    public void resume_game_play(){
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.gp_Sound_Resume();
            if (selectedLevel_Prefs == 2 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 8)
            {
                SoundManager_Script._instance.RainEffectSounds();
            }
        }
		show_all_game_play_buttons ();
        Time.timeScale = 1f;
		pause_dailoug.SetActive (false);
		AudioListener.volume = 1f;
		totalLevels [selectedLevel_Prefs].GetComponent<Level_EventHandler> ().fpsPlayer.GetComponent<FPSPlayer> ().invulnerable = false;
	}

	public void restart_game_play(){
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}
        Time.timeScale = 1f;
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
	}

	public void home(){
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}
        Time.timeScale = 1f;
		SceneManager.LoadScene (1);
	}

	public void GoingToStore(){
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}
        Time.timeScale = 1f;
		PlayerPrefs.SetInt (MyGameConstants.goingToStore, 1);
		SceneManager.LoadScene (1);
	}

	public void not_now_rate(){
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}
		rate_us_dialoug.SetActive (false);
		level_complete.SetActive (true);
	}



	public void level_fail_dailoug(){
        if (!level_complete_or_fail_event) {
            if (isInStoryMode)
            {
                CustomAnalytics.logLevelFailed("User Failed LevelNo Story Mode ", selectedLevel_Prefs + "");
            } else if (isInSurvivalMode)
            {
                CustomAnalytics.logLevelFailed("User Failed", "Survival Mode");
            }
            else
            {
                CustomAnalytics.logLevelFailed("User Failed LevelNo Compaign Mode ", selectedLevel_Prefs + "");
            }
            level_complete_or_fail_event = true;

            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                if (selectedLevel_Prefs == 2 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 8)
                {
                    SoundManager_Script._instance.StopRainEffectSounds();
                }
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelFail);
            }
            hide_all_game_play_buttons();
            #if UNITY_ANDROID
            Handheld.Vibrate();
            #endif
            Time.timeScale = 1f;
            level_fail.SetActive(true);

            for (int a = 0; a < NPCRegistry.npcReg.Npcs.Count; a++)
            {
                Destroy(NPCRegistry.npcReg.Npcs[a].gameObject);
            }
            totalLevels[selectedLevel_Prefs].SetActive(false);
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
            }
            StartCoroutine(delayedTimeScaler_CompleteFail());
        }
	}

	public void level_complete_dailoug()
    {

        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;
            Time.timeScale = 1f;
            if (isInStoryMode)
            {
                CustomAnalytics.logLevelCompleted("User Completed LevelNo Story Mode ", selectedLevel_Prefs + "");
            } else if (isInSurvivalMode)
            {
                CustomAnalytics.logLevelCompleted("User Completed", "Survival Mode");
            }
            else
            {
                CustomAnalytics.logLevelCompleted("User Completed LevelNo Compaign Mode ", selectedLevel_Prefs + "");
            }

            if (isInStoryMode)
            {
                if (PlayerPrefs.GetInt(MyGameConstants.currentLevel, 1) ==
                    PlayerPrefs.GetInt(MyGameConstants.unlockedMissions, 1))
                {
                    PlayerPrefs.SetInt(MyGameConstants.unlockedMissions,
                        PlayerPrefs.GetInt(MyGameConstants.unlockedMissions, 1) + 1);
                    unlockedLevel_Prefs = PlayerPrefs.GetInt(MyGameConstants.unlockedMissions, 1);
                }
            }
            else
            {
                if (PlayerPrefs.GetInt(MyGameConstants.currentLevel, 1) ==
                    PlayerPrefs.GetInt(MyGameConstants.unlockedLevels, 1))
                {
                    PlayerPrefs.SetInt(MyGameConstants.unlockedLevels,
                        PlayerPrefs.GetInt(MyGameConstants.unlockedLevels, 1) + 1);
                    unlockedLevel_Prefs = PlayerPrefs.GetInt(MyGameConstants.unlockedLevels, 1);
                }
            }
            #if UNITY_ANDROID
            Handheld.Vibrate();
            #endif
            if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.gp_Sound_Stop();
                if (selectedLevel_Prefs == 2 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 8)
                {
                    SoundManager_Script._instance.StopRainEffectSounds();
                }
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
			}
			hide_all_game_play_buttons ();

			if (PlayerPrefs.GetInt (MyGameConstants.currentLevel, 1) == 3 && PlayerPrefs.GetInt ("rateDialoug_show") != 1) {
				PlayerPrefs.SetInt ("rateDialoug_show", 1);
				rate_us_dialoug.SetActive (true);
			}
           
			if(MyStoreHandler.myStoreInstance != null){
			coinPerLevel = MyStoreHandler.myStoreInstance.assignCoinsPerLevel (selectedLevel_Prefs-1);
				MyStoreHandler.myStoreInstance.setTotalCoins (MyStoreHandler.myStoreInstance.getTotalCoins() + coinPerLevel);
			}
			StartCoroutine (delayedCoinTextShower ());
			for (int a = 0; a < NPCRegistry.npcReg.Npcs.Count; a++) {
				Destroy (NPCRegistry.npcReg.Npcs [a].gameObject);
			}
			level_complete.SetActive (true);
            pw.transform.parent.gameObject.SetActive(false);
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
            }
            StartCoroutine (delayedTimeScaler_CompleteFail ());
		}
	}
	IEnumerator delayedCoinTextShower(){
		for (int i = 0; i <= coinPerLevel; i+=10) {
			levelCompleteCash_Text.text = i + "";
			yield return new WaitForSeconds (0.000001f);
		}
	}
	IEnumerator delayedTimeScaler_CompleteFail(){
		yield return new WaitForSeconds (2.5f);
        showAds ();
    }
	public void next_button_pressed(){
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
		}
		if(SoundManager_Script._instance != null){
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
		}
        Time.timeScale = 1f;
        PlayerPrefs.SetString(MyGameConstants.ComingFromGameplay, "Yes");
        PlayerPrefs.SetInt ("ChartBoastPart", 0);
        SceneManager.LoadScene (1);
	}
    void loadNextLevel(int levelNumber)
    {
        totalLevels[levelNumber].SetActive(true);
        if (totalLevels[levelNumber].GetComponent<Level_EventHandler>().containsCutScene)
        {
            StartCoroutine(cutSceneSkipButton());
        }
    }
    IEnumerator bloodManagerRoutine;
    public void bloodHitEffectManager()
    {
        if (!isInSurvivalMode) {
            if (bloodManagerRoutine != null) StopCoroutine (bloodManagerRoutine);
            bloodManagerRoutine = BloodManager ();
            StartCoroutine (bloodManagerRoutine);
        }
    }
    IEnumerator BloodManager()
    {
        bloodHitEffect.enabled = true;
        int bulletHole = Random.Range(1, 6);
        if (bulletHole == 1)
        {
            bulletsBrokenGlassEffect.Bullet_7 = 0.666f;
            bulletsBrokenGlassEffect.Bullet_9 = 0;
            bulletsBrokenGlassEffect.Bullet_10 = 0;
            bulletsBrokenGlassEffect.Bullet_12 = 0;
            bulletsBrokenGlassEffect.Bullet_2 = 0;
        }
        else if (bulletHole == 2)
        {
            bulletsBrokenGlassEffect.Bullet_9 = 0.666f;
            bulletsBrokenGlassEffect.Bullet_7 = 0;
            bulletsBrokenGlassEffect.Bullet_10 = 0;
            bulletsBrokenGlassEffect.Bullet_12 = 0;
            bulletsBrokenGlassEffect.Bullet_2 = 0;
        }
        else if (bulletHole == 3)
        {
            bulletsBrokenGlassEffect.Bullet_10 = 0.666f;
            bulletsBrokenGlassEffect.Bullet_9 = 0;
            bulletsBrokenGlassEffect.Bullet_7 = 0;
            bulletsBrokenGlassEffect.Bullet_12 = 0;
            bulletsBrokenGlassEffect.Bullet_2 = 0;
        }
        else if (bulletHole == 4)
        {
            bulletsBrokenGlassEffect.Bullet_12 = 0.666f;
            bulletsBrokenGlassEffect.Bullet_9 = 0;
            bulletsBrokenGlassEffect.Bullet_10 = 0;
            bulletsBrokenGlassEffect.Bullet_7 = 0;
            bulletsBrokenGlassEffect.Bullet_2 = 0;
        }
        else if (bulletHole == 5)
        {
            bulletsBrokenGlassEffect.Bullet_2 = 0.666f;
            bulletsBrokenGlassEffect.Bullet_9 = 0;
            bulletsBrokenGlassEffect.Bullet_10 = 0;
            bulletsBrokenGlassEffect.Bullet_7 = 0;
            bulletsBrokenGlassEffect.Bullet_12 = 0;
        }
        bulletsBrokenGlassEffect.enabled = true;
        bloodHitEffect.LightReflect = 1;
        while (bloodHitEffect.LightReflect > 0)
        {
            bloodHitEffect.LightReflect -= 0.1f;
            yield return null;
        }
        yield return new WaitForSeconds(1f);
        bulletsBrokenGlassEffect.enabled = false;
        bloodHitEffect.enabled = false;
    }

    public void CharacterMovement(bool show)
    {
        joystick.SetActive(show);
    }
    IEnumerator cutSceneSkipButton()
    {
        yield return new WaitForSeconds(4f);
        skipButton.SetActive(true);
    }
	void showAds(){

		if (!displayAdsOnce) {
			displayAdsOnce = true;
				PlayerPrefs.SetInt ("ChartBoastPart", 1);
                if (isInStoryMode)
                {
                    CustomAnalytics.logDesignEvent("Ad Call sent for Story Mode GamePlay");
                }
                else if (isInSurvivalMode)
                {
                    CustomAnalytics.logDesignEvent("Ad Call sent for Survival Mode GamePlay");
                }
                else
                {
                    CustomAnalytics.logDesignEvent("Ad Call sent for Compaign Mode GamePlay");
                }
                ConsoliGSSUtills.showAd(2);
		}
	}
}
