/*
 * Checks gameplay behaviour level by level. Each test starts from Fresh(), loads a level
 * (optionally with a story scene number) and advances simulated time with wait commands. It
 * invokes handler methods by name, then asserts on active objects, player and weapon fields, saved
 * PlayerPrefs and printed log lines. Small helpers reach the per-level event handler, the weapon
 * in a numbered slot and the gameplay handler's static instance. Many timings are pinned by
 * bracketing a deadline, for example false at 2.9 s and true at 3.1 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameplayTests
{
	/// <summary>
	/// Each level's handler sits on an object named level plus its number, so Level(9) is read
	/// through level9.
	/// </summary>
	static Level_EventHandler Handler(int level) { return Find("level" + level).GetComponent<Level_EventHandler>(); }
	/// <summary>
	/// Slot 8's ammo is the grenade count. Slot 3's ammo is saved under ammo key suffix 1 and slot
	/// 4's under suffix 2, as the tests below check.
	/// </summary>
	static WeaponBehavior Slot(int slot) { return Find("slot" + slot).GetComponent<WeaponBehavior>(); }
	/// <summary>
	/// Read on every access, so it follows whichever gameplay scene is currently loaded.
	/// </summary>
	static Gameplay_Script_Handler G { get { return Gameplay_Script_Handler.gsh; } }

	/// <summary>
	/// Each enemy death is one click on the handler's death callback. Wave levels pass
	/// callEnemyDeathWaveHandler instead of the default counter.
	/// </summary>
	static void Kill(int enemies, string method = "callEnemyDeath_Handler")
	{
		for (int i = 0; i < enemies; i++) Do("click Gameplay_Script_Handler " + method);
	}

	[Fact]
	public void GameplayStartShowsLevelEnvironmentRainLoadingAndObjective()
	{
		Fresh();
		Level(2);
		Assert.True(Active("level2"));
		Assert.True(Active("winterIsComing"));
		Assert.False(Active("destructiveCity"));
		Do("wait 0.02");
		Assert.True(G.rainEffect.enabled);
		Assert.True(Active("loadingScreenObject"));
		Do("wait 2.1");
		Assert.False(Active("loadingScreenObject"));
		Assert.Equal("Level 2: clear the area of enemies", Text("objective_dailoug/panel/text"));
	}

	[Fact]
	public void StartRules_EnvironmentByLevelNumberAndStoryMode()
	{
		// Tuples are level, scene, expected winter and expected city. Level 24 shows winter only,
		// 9 shows both, and 10 in scene 2 shows city only. Level 10 in scene 5 shows both, so the
		// scene number changes the environment choice.
		foreach (var (level, scene, winter, city) in new[] { (24, 2, true, false), (9, 2, true, true), (10, 2, false, true), (10, 5, true, true) })
		{
			Fresh();
			Level(level, scene);
			Assert.Equal(winter, Active("winterIsComing"));
			Assert.Equal(city, Active("destructiveCity"));
			Do("wait 0.02");
			// Unlike level 2 in the test above, none of these cases turns rain on.
			Assert.False(G.rainEffect.enabled);
		}
	}

	[Fact]
	public void CutSceneLevel_ShowsCutSceneThenSkipAfterFourSecondsAndSkipShowsObjective()
	{
		Fresh();
		Level(11);
		// 2.1 s covers the loading screen. The skip button then stays hidden until another 2 s
		// pass, about four seconds after start.
		Do("wait 2.1");
		Assert.True(Active("cutScene"));
		Assert.False(Active("objective_dailoug"));
		Assert.False(Active("skipButton"));
		Do("wait 2");
		Assert.True(Active("skipButton"));
		Do("click Gameplay_Script_Handler skipButtonPressed");
		Assert.False(Find("cutScene").activeSelf);
		Assert.True(Active("objective_dailoug"));
		Assert.False(Active("skipButton"));
	}

	[Fact]
	public void LevelSetupRestoresWeaponsAmmoAndGrenades()
	{
		Fresh();
		Load(1);
		// These prefs are written between the two loads, so the gameplay scene's start-up reads
		// them. currentLevel 2 selects the level.
		PlayerPrefs.SetInt(MyGameConstants.weapon + 6, 1);
		PlayerPrefs.SetInt(MyGameConstants.weaponHolding, 1);
		PlayerPrefs.SetInt(MyGameConstants.ammoQuantity + "2", 77);
		PlayerPrefs.SetInt(MyGameConstants.gernadesQuantity, 3);
		PlayerPrefs.SetInt(MyGameConstants.currentLevel, 2);
		Load(2);
		Do("wait 1.1");
		Assert.True(Slot(6).haveWeapon);
		Assert.True(Slot(4).haveWeapon);
		// weaponHolding 1 is expected to arm slot 4, whose ammo key suffix is 2, so the saved 77
		// appears there. Slot 6 is owned because of its own weapon flag.
		Assert.Equal(4, G.pw.currentWeapon);
		Assert.True(Active("slot4"));
		Assert.Equal(77, Slot(4).ammo);
		Assert.Equal(3, Slot(8).ammo);
		Assert.Equal("3", Text("granadeText"));
		// The values changed directly on the slots are expected back in PlayerPrefs within 0.3 s,
		// with no explicit save call in between.
		Slot(8).ammo = 1;
		Slot(4).ammo = 70;
		Do("wait 0.3");
		Assert.Equal(1, PlayerPrefs.GetInt(MyGameConstants.gernadesQuantity));
		Assert.Equal(70, PlayerPrefs.GetInt(MyGameConstants.ammoQuantity + "2"));
	}

	[Fact]
	public void LevelRules_LevelOneEmptyGunAndHitPointLevels()
	{
		Fresh();
		Level(1);
		Do("wait 1.1");
		// Level 1 starts slot 3 empty, with no grenade and 100 hit points. Level 5 sets hit points
		// and their maximum to 300, gives slot 3 thirty rounds and shows the joystick.
		Assert.Equal(0, Slot(3).ammo);
		Assert.False(Active("granade"));
		Assert.Equal(100f, Handler(1).fpsPlayer.GetComponent<FPSPlayer>().hitPoints);

		Fresh();
		Level(5);
		Do("wait 1.1");
		var player = Handler(5).fpsPlayer.GetComponent<FPSPlayer>();
		Assert.Equal(300f, player.hitPoints);
		Assert.Equal(300f, player.maximumHitPoints);
		Assert.Equal(30, Slot(3).ammo);
		Assert.True(Active("joystick"));
	}

	[Fact]
	public void AlliesLevel_AlliesSpawnWithOwnRoutesTweaksApplyAIPausesAndFogEndsWithTheScene()
	{
		Fresh();
		Level(9);
		Do("wait 1.1");
		// Allies are picked from the NPC registry by name prefix. Two are expected, the second at
		// (5,0,5), and each is bound to its own entry of alliesWayPoints.
		var allies = NPCRegistry.npcReg.Npcs.Where(a => a.gameObject.name.StartsWith("ally")).ToList();
		Assert.Equal(2, allies.Count);
		Assert.Equal(new Vector3(5, 0, 5), allies[1].transform.position);
		Assert.Same(Handler(9).alliesWayPoints[0], allies[0].waypointGroup);
		Assert.Same(Handler(9).alliesWayPoints[1], allies[1].waypointGroup);
		Assert.False(allies[0].followPlayer);
		Assert.Equal(200f, allies[0].GetComponent<CharacterDamage>().hitPoints);
		Assert.Equal(0.006f, RenderSettings.fogDensity);
		Assert.Equal(1.5f, Find("directionalLight").GetComponent<Light>().intensity);
		Assert.False(Active("sprintButton"));
		Assert.False(Active("joystick"));
		// Timeline from load: at 2.5 s the ally AI is still on, at 2.6 s it is paused, and by 6.6
		// s it runs again.
		Do("wait 1.4");
		Assert.True(allies[0].enabled);
		Do("wait 0.1");
		Assert.False(allies[0].enabled);
		Do("wait 4");
		Assert.True(allies[0].enabled);
		// Going home and reloading level 2 checks that level 9's fog density of 0.006 does not
		// carry over; level 2 gets 0.01.
		Do("click Gameplay_Script_Handler home", "wait 0.1", "click Menus_Script_Handler selectedLevel 2");
		Load(2);
		Assert.Equal(0.01f, RenderSettings.fogDensity);
	}

	[Fact]
	public void ObjectiveOkShowsButtonsAndEnablesEnemiesSecondaryDialogOpensAndCloses()
	{
		Fresh();
		Level(2);
		// Pressing OK shows the gameplay buttons at once, but the enemies become active only about
		// a second later.
		Do("wait 2.1", "click Gameplay_Script_Handler Ok_dailoug_pressed");
		Assert.False(Active("objective_dailoug"));
		Assert.True(Active("gp_1") && Active("gp_2") && Active("gp_3"));
		Assert.False(Active("enemy1"));
		Do("wait 1");
		Assert.True(Active("enemy1") && Active("enemy2"));
		Do("click Gameplay_Script_Handler openSecondaryObjective 0");
		Assert.Equal("Reach the prisoner and get him out", Text("secObjective_dailoug/panel/text"));
		Do("click Gameplay_Script_Handler Ok_dailoug_pressedSec");
		Assert.False(Active("secObjective_dailoug"));
	}

	[Fact]
	public void EnemyDeathsCountDownAndTheLevelCompletesThreeSecondsAfterTheLast()
	{
		Fresh();
		Level(2);
		// Level 2 holds two enemies: one death leaves totalEnemies at 1, and the second starts
		// completion. Completion is pinned between 2.9 and 3.1 s, and gp_1 is already hidden at
		// 2.9 s.
		Kill(1);
		Assert.Equal(1, Handler(2).totalEnemies);
		Kill(1);
		Do("wait 2.9");
		Assert.False(Active("level_complete"));
		Assert.False(Active("gp_1"));
		Do("wait 0.2");
		Assert.True(Active("level_complete"));
	}

	[Fact]
	public void ClearingRules_PrisonerLevelsStoryEndAndEndDestruction()
	{
		// Three outcomes of clearing the enemies. Level 3 shows the prisoner and a secondary
		// objective instead of completing. Level 3 in story scene 5 plays a cut scene instead of
		// showing the prisoner. Level 20 shows its final target, and CompletedAllTargets swaps the
		// bridge for its destroyed version, hides the timer and completes about 3 s later.
		Fresh();
		Level(3);
		Kill(2);
		Do("wait 1.1");
		Assert.True(Active("pow"));
		Assert.True(Active("secObjective_dailoug"));
		Do("wait 3");
		Assert.False(Active("level_complete"));

		Fresh();
		Level(3, 5);
		Kill(2);
		Do("wait 1.1");
		Assert.True(Active("cutScene"));
		Assert.False(Active("pow"));

		Fresh();
		Level(20);
		Kill(2);
		Do("wait 1.1");
		Assert.True(Active("finalDestination"));
		Assert.True(Active("secObjective_dailoug"));
		Do("click level20 CompletedAllTargets");
		Assert.True(Active("destroyedBridge"));
		Assert.False(Active("bridge"));
		Assert.False(Active("timerPanel"));
		Do("wait 3.1");
		Assert.True(Active("level_complete"));
	}

	[Fact]
	public void WaveLevelRunsThreeWavesThenCompletes()
	{
		Fresh();
		Level(18);
		// The waves hold two enemies each. After the fifth death the level is still not complete 3
		// s later, and the sixth death completes it within 2.1 s.
		Do("wait 2.1", "click Gameplay_Script_Handler Ok_dailoug_pressed", "wait 1.1");
		Assert.True(Active("firstWave"));
		Kill(2, "callEnemyDeathWaveHandler");
		Assert.True(Active("secondWave"));
		Assert.False(Active("thirdWave"));
		Kill(2, "callEnemyDeathWaveHandler");
		Assert.True(Active("thirdWave"));
		Kill(1, "callEnemyDeathWaveHandler");
		Do("wait 3");
		Assert.False(Active("level_complete"));
		Kill(1, "callEnemyDeathWaveHandler");
		Do("wait 2.1");
		Assert.True(Active("level_complete"));
	}

	[Fact]
	public void LevelCompleteUnlocksPaysRateUsOnceAndNextReturnsToSelection()
	{
		Fresh();
		PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, 3);
		Level(3);
		Do("wait 0.02");
		// Coins are read after start-up so the 160 reward is measured as a difference.
		int before = Coins;
		Do("click Gameplay_Script_Handler level_complete_dailoug");
		// Completing level 3 with three levels unlocked raises the count to 4 and opens the rate
		// dialog.
		Assert.Equal(4, PlayerPrefs.GetInt(MyGameConstants.unlockedLevels));
		Assert.Equal(before + 160, Coins);
		Assert.True(Active("rate_us_dialoug"));
		Do("wait 1");
		// The cash label shows the reward about a second later.
		Assert.Equal("160", Text("levelCompleteCash_Text"));
		Do("click Gameplay_Script_Handler not_now_rate");
		Assert.False(Active("rate_us_dialoug"));
		Assert.True(Active("level_complete"));
		Do("click Gameplay_Script_Handler next_button_pressed", "wait 0.02");
		Assert.Equal(1, Scene);
		Assert.True(Active("levelSelection"));
		Assert.False(Find("lock4").activeSelf);

		// There is no Fresh here, so state from the first completion carries over while the unlock
		// count goes back to 3. The second completion still unlocks level 4 but does not show the
		// rate dialog again.
		PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, 3);
		Load(2);
		Do("click Gameplay_Script_Handler level_complete_dailoug");
		Assert.False(Active("rate_us_dialoug"));
		Assert.Equal(4, PlayerPrefs.GetInt(MyGameConstants.unlockedLevels));
	}

	[Fact]
	public void StoryComplete_UnlocksTheNextMissionAndReturnsToMissionSelection()
	{
		Fresh();
		// Mode 2 is the value PlayMission sets for story mode in MenuTests. It is set back to 1 at
		// the end so later tests run in mode 1.
		MyGameConstants.mode = 2;
		Level(1, 5);
		Do("click Gameplay_Script_Handler level_complete_dailoug");
		Assert.Equal(2, PlayerPrefs.GetInt(MyGameConstants.unlockedMissions));
		// Story completion unlocks mission 2 and leaves the level count at its default of 1.
		Assert.Equal(1, PlayerPrefs.GetInt(MyGameConstants.unlockedLevels, 1));
		Do("click Gameplay_Script_Handler next_button_pressed", "wait 0.02");
		Assert.True(Active("missionSelection"));
		MyGameConstants.mode = 1;
	}

	[Fact]
	public void LevelFailShowsFailDialogRemovesNpcsAndRestartOrHome()
	{
		Fresh();
		Level(2);
		Do("wait 2.1", "click Gameplay_Script_Handler Ok_dailoug_pressed", "wait 1.1");
		var enemy = Find("enemy1");
		// The fail dialog appears between 1.9 and 2.1 s. By then enemy1 is destroyed (a destroyed
		// Unity object converts to false), the level root is off and the unlock count is
		// untouched.
		Do("click Gameplay_Script_Handler levelComplete_FailStatus false", "wait 1.9");
		Assert.False(Active("level_fail"));
		Do("wait 0.2");
		Assert.True(Active("level_fail"));
		Assert.False(enemy);
		Assert.False(Active("level2"));
		Assert.Equal(1, PlayerPrefs.GetInt(MyGameConstants.unlockedLevels, 1));
		// Restart reloads scene 2 without the fail dialog, and home returns to the menu scene 1.
		Do("click Gameplay_Script_Handler restart_game_play");
		Assert.Equal(2, Scene);
		Assert.False(Active("level_fail"));
		Do("click Gameplay_Script_Handler home");
		Assert.Equal(1, Scene);
	}

	[Fact]
	public void PauseAndResume()
	{
		Fresh();
		Level(2);
		// Escape pauses the game: the gameplay buttons and audio stop, the listener volume drops
		// to 0 and the player becomes invulnerable. Half a second later an interstitial log line
		// appears.
		Do("wait 2.1", "click Gameplay_Script_Handler Ok_dailoug_pressed", "key Escape");
		Assert.True(Active("pause_dailoug"));
		Assert.False(Active("gp_1"));
		Assert.False(Find("audio0").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Handler(2).fpsPlayer.GetComponent<FPSPlayer>().invulnerable);
		Do("wait 0.5");
		Assert.Contains("[Ads] interstitial 3", Printed);
		// Resume reverses every pause effect checked above.
		Do("click Gameplay_Script_Handler resume_game_play");
		Assert.False(Active("pause_dailoug"));
		Assert.True(Active("gp_1"));
		Assert.True(Find("audio0").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(Handler(2).fpsPlayer.GetComponent<FPSPlayer>().invulnerable);
	}

	[Fact]
	public void AmmoAndGrenadesForCoinsOrRewardedVideos()
	{
		Fresh();
		PlayerPrefs.SetInt(MyGameConstants.gernadesQuantity, 3);
		Level(2);
		// Buying ammo costs 50 coins (100 to 50) and adds 30 rounds to slot 3, from 30 to 60,
		// saved under suffix 1. The grenade purchase takes the remaining 50 and raises grenades
		// from 3 to 5.
		Do("wait 1.1", "click BuyAmmoDialogue SetActive true", "click BuyAmmoDialogue buyAmmoButton");
		Assert.Equal("30", Text("userWillhaveAmmoText_Buy"));
		Assert.Equal(60, Slot(3).ammo);
		Assert.Equal(60, PlayerPrefs.GetInt(MyGameConstants.ammoQuantity + "1"));
		Assert.Equal(50, Coins);
		// The cash label catches up within 1.1 s rather than at once.
		Do("wait 1.1");
		Assert.Equal("50", Text("cashText"));
		Do("click BuyAmmoDialogue buyGrenadeButton");
		Assert.Equal(5, Slot(8).ammo);
		Assert.Equal(0, Coins);
		// With 0 coins the ammo purchase shows notEnoughCoins and leaves ammo at 60.
		Do("click BuyAmmoDialogue buyAmmoButton");
		Assert.True(Active("notEnoughCoins"));
		Assert.Equal(60, Slot(3).ammo);
		// Rewarded videos need no coins: ammo gains 15 (60 to 75) and grenades gain 1 (5 to 6),
		// and the new grenade count is saved.
		Do("click BuyAmmoDialogue rewardedAmmoClick", "click BuyAmmoDialogue rewardedGrenadeClick");
		Assert.Equal(75, Slot(3).ammo);
		Assert.Equal(6, Slot(8).ammo);
		Assert.Equal(6, PlayerPrefs.GetInt(MyGameConstants.gernadesQuantity));
		// GoingToStore returns to the menu scene with the store open.
		Do("click Gameplay_Script_Handler GoingToStore", "wait 0.02");
		Assert.Equal(1, Scene);
		Assert.True(Active("store"));
	}

	[Fact]
	public void HitEffectsFadeAndSwitchOff()
	{
		Fresh();
		Level(2);
		// A hit turns on the blood and glass effects, with exactly one of the five bullet values
		// above zero and the reflection below 1. Glass is still on at 1 s, and both effects are
		// off by 1.3 s.
		Do("click Gameplay_Script_Handler bloodHitEffectManager");
		var glass = G.bulletsBrokenGlassEffect;
		Assert.True(G.bloodHitEffect.enabled && glass.enabled);
		Assert.Single(new[] { glass.Bullet_2, glass.Bullet_7, glass.Bullet_9, glass.Bullet_10, glass.Bullet_12 }, b => b > 0);
		Assert.True(G.bloodHitEffect.LightReflect < 1f);
		Do("wait 1");
		Assert.True(glass.enabled);
		Do("wait 0.3");
		Assert.False(G.bloodHitEffect.enabled || glass.enabled);
		// EnableMeshRenderer 3 shows upperLeft for less than 0.1 s.
		Do("click WeaponBehaiourExtension EnableMeshRenderer 3");
		Assert.True(Active("upperLeft"));
		Do("wait 0.1");
		Assert.False(Active("upperLeft"));
	}

	[Fact]
	public void LevelTriggers()
	{
		Fresh();
		Level(6);
		// The planting button shows while the player is inside the trigger and hides on exit.
		Do("enter PlantingTrigger fpsPlayer");
		Assert.True(Active("bombPlantingBtn"));
		Do("exit PlantingTrigger fpsPlayer");
		Assert.False(Active("bombPlantingBtn"));
		Do("wait 1.1", "enter LevelCutSceneEvent fpsPlayer");
		Assert.True(Find("fpsPlayer").GetComponent<Animator>().GetBool("Jump_Trigger"));
		Assert.True(Active("npc"));
		// The npc is switched off by hand, and a second entry into the cut-scene trigger does not
		// turn it back on.
		Find("npc").SetActive(false);
		Do("enter LevelCutSceneEvent fpsPlayer");
		Assert.False(Active("npc"));
		Do("click Gameplay_Script_Handler assignNewWaypointGeneral");
		Assert.Same(Handler(6).generalWaypoint, Handler(6).generalNPC.waypointGroup);
		Assert.False(Handler(6).generalNPC.walkOnPatrol);
		// CharacterMovement false hides the joystick and true restores it.
		Do("click Gameplay_Script_Handler noDropAbleWeapon", "click Gameplay_Script_Handler CharacterMovement false");
		Assert.False(Active("noSpawnAbleWeapon"));
		Assert.False(Active("joystick"));
		Do("click Gameplay_Script_Handler CharacterMovement true", "click Gameplay_Script_Handler rateUSButton", "click Gameplay_Script_Handler Dislike");
		Assert.True(Active("joystick"));
		// The URL opening and the dislike feedback are observed through printed log lines.
		Assert.Contains("[OpenURL] " + ConsoliAds.Instance.RateUsURL(), Printed);
		Assert.Contains("User Disliked this Compaign Mode", Printed);
		// Entering the completion trigger shows level_complete within 2.1 s.
		Do("enter LevelCompleteTriggerHandler fpsPlayer", "wait 2.1");
		Assert.True(Active("level_complete"));
	}

	[Fact]
	public void PrisonerTrigger_PlaysCutSceneStandsThePrisonerUpAndCompletes()
	{
		Fresh();
		Level(3);
		// Prisoner trigger timeline: stand-up at 1 s, then the cut scene is gone and the level is
		// complete by 3 s.
		Do("wait 1.1", "enter PlayCutScene fpsPlayer");
		Assert.True(Active("powCutScene"));
		Do("wait 1");
		Assert.True(Find("pow").GetComponent<Animator>().GetBool("standUp"));
		Do("wait 2");
		Assert.False(Active("powCutScene"));
		Assert.True(Active("level_complete"));
	}
}
