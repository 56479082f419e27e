/*
 * Builds each scene of the game as a tree of named objects and registers one builder per build
 * index with the engine. Each builder runs during a scene load. Register maps index 0 to the
 * splash, 1 to the menu, 2, 3 and 5 to the plain, survival and story variants of Gameplay, and 4
 * to the pre-game cut scene. The small helpers O, C and Txt create a possibly parented, possibly
 * inactive object with an optional component. The menu and gameplay builders fill the scripts'
 * serialized fields with those objects, so the objects' names match the fields that hold them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as the editor would hold them, one builder per build index: objects named
/// after the field that holds them, serialized fields set, art and sound blank, data made up.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Builders[0] = () => O("SplashVideo").AddComponent<SplashVideo>().gssSplash = true;
		Engine.Builders[1] = Menu;
		Engine.Builders[2] = () => Gameplay(false, false);
		Engine.Builders[3] = () => Gameplay(true, false);
		Engine.Builders[4] = PreGameCutScene;
		Engine.Builders[5] = () => Gameplay(false, true);
	}

	/// <summary>
	/// The object is made a root first and only then moved under the parent. During a scene load
	/// Engine.building is set, so no Awake or OnEnable runs until the builder has returned.
	/// </summary>
	static GameObject O(string name, GameObject parent = null, bool active = true, params Type[] types)
	{
		// Passing typeof(RectTransform) among the types gives the object a RectTransform instead
		// of a plain Transform.
		var go = new GameObject(name, types);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static T C<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return O(name, parent, active).AddComponent<T>();
	}

	static Text Txt(string name, GameObject parent) { return C<Text>(name, parent); }

	/// <summary>Gives each field of the type a blank asset named after it.</summary>
	static void Assets<T>(object owner) where T : UnityEngine.Object, new()
	{
		// Matches only fields whose type is exactly T, so arrays such as privacyImages are skipped
		// and are filled by hand below.
		foreach (var f in owner.GetType().GetFields().Where(f => f.FieldType == typeof(T)))
			f.SetValue(owner, new T { name = f.Name });
	}

	static void Menu()
	{
		var sound = O("SoundManager_Script");
		sound.AddComponent<AudioListener>();
		Assets<AudioClip>(sound.AddComponent<SoundManager_Script>());
		// Seven AudioSource children, audio0 to audio6, under the sound manager.
		for (int i = 0; i < 7; i++) C<AudioSource>("audio" + i, sound);

		var store = O("MyStoreHandler").AddComponent<MyStoreHandler>();
		// The reward grows by 20 per level: level 1 gives 120 and level 25 gives 600.
		store.totalRewardsPerLevel = Enumerable.Range(1, 25).Select(i => 100 + 20 * i).ToArray();
		store.costOfProduct = new[] { 50, 200, 300, 400, 500, 600, 700, 800, 0, 50 };
		store.videoReward = 50;
		store.firstPack = 500;
		store.secondPack = 1200;
		store.thirdPack = 3000;
		var iap = O("gssInApp").AddComponent<GSSInAppPurchases>();
		// Eight product IDs, each wrapped in an SKU for the purchase script.
		iap.SKUS = new[] { "remove_ads", "unlock_everything", "coins_500", "coins_1200", "coins_3000", "unlock_all_weapons", "unlock_levels_missions", "no_damage" }
			.Select(id => new GSSInAppPurchases.SKU { ID = id }).ToArray();
		O("StoreHandler_Wrapper").AddComponent<StoreHandler_Wrapper>();

		var m = O("Menus_Script_Handler").AddComponent<Menus_Script_Handler>();
		m.gssStore = true;
		m.gssInApp = iap;
		Assets<Sprite>(m);
		m.privacyLinks = Enumerable.Range(0, 5).Select(i => "https://studio.example/privacy/" + i).ToArray();
		m.privacyImages = Enumerable.Range(0, 5).Select(i => new Sprite { name = "privacy" + i }).ToArray();
		m.fb_Link = "https://facebook.example/studio";
		m.youTube_Link = "https://youtube.example/studio";
		m.gPlus_Link = "https://plus.example/studio";
		m.twitterLink = "https://twitter.example/studio";
		m.aboutUs_text = "Made by the studio. Version 1.0";

		var ui = O("MenuCanvas");
		// The chained assignment both stores the screen in the script's field and keeps it in main
		// for parenting its buttons.
		var main = m.main_menu_screen = O("main_menu_screen", ui);
		m.PlayButton = O("PlayButton", main);
		m.unlockAllButton = O("unlockAllButton", main);
		m.RemoveAdsButton = O("RemoveAdsButton", main);
		m.restore = O("restore", main);
		m.privacyButton = O("privacyButton", main);
		m.privacyButton.AddComponent<Image>();
		m.aboutUsButton = O("aboutUsButton", main);
		m.mainMenuCashText = Txt("mainMenuCashText", main);
		m.loadingScreenObject = O("loadingScreenObject", ui, false);

		var selection = m.level_selection = O("level_selection", ui, false);
		m.lSSCashText = Txt("lSSCashText", selection);
		m.modeSelection = O("modeSelection", selection);
		m.survivalModeCheck = O("survivalModeCheck", m.modeSelection);
		foreach (string part in new[] { "survivalLock", "survivalButton", "survivalLock2" }) O(part, m.survivalModeCheck);
		m.levelSelection = O("levelSelection", selection, false);
		m.levelParent = O("levelParent", m.levelSelection, true, typeof(RectTransform));
		// Twenty-five buttons level1 to level25, each with a lock child of the same number, so
		// Host can reach one as levelParent/level3/lock3.
		for (int i = 1; i <= 25; i++) O("lock" + i, O("level" + i, m.levelParent));
		m.rewardedAdsButton = O("rewardedAdsButton", m.levelSelection);
		m.missionSelection = O("missionSelection", selection, false);
		m.missions = Enumerable.Range(1, 5).Select(i => O("mission" + i, m.missionSelection)).ToArray();
		// Lock names count from 1 while the array counts from 0: missions[0] holds missionLock1.
		for (int i = 0; i < m.missions.Length; i++) O("missionLock" + (i + 1), m.missions[i]);

		m.aboutUs_Dialoug = O("aboutUs_Dialoug", ui, false);
		m.aboutUs_Text_UI = Txt("aboutUs_Text_UI", m.aboutUs_Dialoug);
		m.aboutUsDialoug_InteractiveButtons = new[] { "facebookButton", "youTubeButton", "twitterButton", "gPlusButton" }.Select(n => O(n, m.aboutUs_Dialoug)).ToArray();
		m.rateUsDialogue = O("rateUsDialogue", ui, false);
		var settings = m.settings_Dialoug = O("settings_Dialoug", ui, false);
		m.lowButton = C<Image>("lowButton", settings);
		m.mediumButton = C<Image>("mediumButton", settings);
		m.highButton = C<Image>("highButton", settings);
		m.volumeSilder_ref = C<Slider>("volumeSilder_ref", settings);
		m.musicSilder_ref = C<Slider>("musicSilder_ref", settings);
		// Both listeners fire only when a slider's value actually changes, including a Host "click
		// volumeSilder_ref value 0.5", and they need SoundManager_Script._instance to be set by
		// then.
		m.volumeSilder_ref.onValueChanged.AddListener(v => SoundManager_Script._instance.changeVolume());
		m.musicSilder_ref.onValueChanged.AddListener(v => SoundManager_Script._instance.changeMusic_Vol());

		m.store = O("store", ui, false);
		m.storeCashText = Txt("storeCashText", m.store);
		// The store holds its own RemoveAdsButton and unlockAllButton, separate from the main
		// menu's objects of the same names. Host reaches these as store/RemoveAdsButton.
		store.RemoveAdsButton = O("RemoveAdsButton", m.store);
		store.unlockAllButton = O("unlockAllButton", m.store);
		// One inAppSheet object is shared by the menu script and the store script.
		m.inAppSheet = store.inAppSheet = O("inAppSheet", m.store);
		m.insufficientCoins = O("insufficientCoins", ui, false);

		var ws = m.weaponSelectionObject = O("weaponSelectionObject", ui, false);
		var w = ws.AddComponent<WeaponSelection_Handler>();
		w.canvas = ws.AddComponent<Canvas>();
		w.weaponsObjects = O("weaponsObjects", null, false);
		// Eight weapon models under an inactive root and eight matching stat panels; only index 0
		// of each starts active.
		w.weapons = Enumerable.Range(0, 8).Select(i => O("weapon" + i, w.weaponsObjects, i == 0)).ToArray();
		w.weaponStats = Enumerable.Range(0, 8).Select(i => O("weaponStats" + i, ws, i == 0)).ToArray();
		w.weaponCamera = O("weaponCamera");
		// Camera targets along z are 0, 2, 4 up to 14, one per weapon.
		w.cameraLookAt_ZAxis = Enumerable.Range(0, 8).Select(i => 2f * i).ToArray();
		w.moveLeft = O("moveLeft", ws);
		w.moveRight = O("moveRight", ws);
		w.lockedWeapon = O("lockedWeapon", ws);
		Txt("price", w.lockedWeapon);
		w.selectButton = O("selectButton", ws);
		w.unlockButton = O("unlockButton", ws);
		w.unlockEffects = O("unlockEffects", ws, false);
		w.unlockAllWeapons = O("unlockAllWeapons", ws);
		w.buyGrandeButton = O("buyGrandeButton", ws);
		Txt("grenadeCount", w.buyGrandeButton).gameObject.AddComponent<Animation>();
		m.weaponSelectionCashText = Txt("weaponSelectionCashText", ws);
	}

	/// <summary>
	/// Every dialog is built hidden, with a title and a panel that holds a text.
	/// </summary>
	static GameObject Dialog(string name, GameObject parent)
	{
		var dialog = O(name, parent, false);
		O("title", dialog);
		Txt("text", O("panel", dialog));
		return dialog;
	}

	/// <summary>
	/// Each NPC carries both AI and CharacterDamage; it stays out of play until its object is
	/// active in the hierarchy.
	/// </summary>
	static GameObject Npc(string name, GameObject parent, bool active)
	{
		var npc = O(name, parent, active);
		npc.AddComponent<AI>();
		npc.AddComponent<CharacterDamage>();
		return npc;
	}

	static void Gameplay(bool survival, bool story)
	{
		// Built first, so after the load it is the first root refreshed, and its Awake runs before
		// any AI's.
		var registry = O("NPCRegistry").AddComponent<NPCRegistry>();
		var g = O("Gameplay_Script_Handler").AddComponent<Gameplay_Script_Handler>();
		g.isInSurvivalMode = survival;
		g.isInStoryMode = story;
		// One objective line per level, 25 in all, numbered from 1.
		g.objectiveText = Enumerable.Range(1, 25).Select(i => "Level " + i + ": clear the area of enemies").ToArray();
		g.secObjective = new[] { "Reach the prisoner and get him out" };

		var ui = O("GameCanvas");
		g.objective_dailoug = Dialog("objective_dailoug", ui);
		g.secObjective_dailoug = Dialog("secObjective_dailoug", ui);
		g.gp_1 = O("gp_1", ui, false);
		g.gp_2 = O("gp_2", ui, false);
		g.gp_3 = O("gp_3", ui, false);
		g.loadingScreenObject = O("loadingScreenObject", ui, false);
		g.pause_dailoug = O("pause_dailoug", ui, false);
		g.level_fail = O("level_fail", ui, false);
		g.level_complete = O("level_complete", ui, false);
		g.levelCompleteCash_Text = Txt("levelCompleteCash_Text", g.level_complete);
		g.rate_us_dialoug = O("rate_us_dialoug", ui, false);
		g.joystick = O("joystick", ui);
		g.granade = O("granade", ui);
		g.granadeText = Txt("granadeText", g.granade);
		g.sprintButton = O("sprintButton", ui);
		g.fadeImage = O("fadeImage", ui, false);
		g.skipButton = O("skipButton", ui, false);
		g.buyAmmo = O("buyAmmo", ui);
		g.winterIsComing = O("winterIsComing", null, false);
		g.destructiveCity = O("destructiveCity", null, false);
		g.directionalLight = O("directionalLight");
		g.directionalLight.AddComponent<Light>();

		var camera = O("mainCamera");
		g.rainEffect = camera.AddComponent<CameraFilterPack_Atmosphere_Rain_Pro>();
		g.brokenGlassEffect = camera.AddComponent<CameraFilterPack_TV_BrokenGlass>();
		g.bloodHitEffect = camera.AddComponent<CameraFilterPack_AAA_Blood_Hit>();
		g.bloodHitEffect2 = camera.AddComponent<CameraFilterPack_AAA_Blood_Plus>();
		g.bulletsBrokenGlassEffect = camera.AddComponent<CameraFilterPack_TV_BrokenGlass2>();
		// Rain, blood hit and bullet glass start off; the other two filters stay enabled.
		g.rainEffect.enabled = g.bloodHitEffect.enabled = g.bulletsBrokenGlassEffect.enabled = false;

		// The player rig starts inactive, and both the rig and the player are tagged Player.
		var rig = O("FPSMain", null, false);
		var player = O("fpsPlayer", rig);
		rig.tag = player.tag = "Player";
		player.AddComponent<BoxCollider>();
		player.AddComponent<Animator>();
		var fps = player.AddComponent<FPSPlayer>();
		fps.weaponObj = O("weapons", rig);
		g.pw = fps.weaponObj.AddComponent<PlayerWeapons>();
		g.pw.maxWeapons = 11;
		// Eleven weapon slots, slot0 to slot10, all children of the weapons object.
		g.pw.weaponOrder = Enumerable.Range(0, 11).Select(i => C<WeaponBehavior>("slot" + i, fps.weaponObj).gameObject).ToArray();

		var dialog = O("BuyAmmoDialogue", ui, false);
		var video = dialog.AddComponent<VideoForAmmoAndGrenade>();
		video.BuyAmmoDialogue = dialog;
		video.rewardedAmmoButton = C<Button>("rewardedAmmoButton", dialog);
		video.rewardedGrenadeButton = C<Button>("rewardedGrenadeButton", dialog);
		video.userWillhaveAmmoText_Buy = Txt("userWillhaveAmmoText_Buy", dialog);
		video.userWillhaveAmmoText_vid = Txt("userWillhaveAmmoText_vid", dialog);
		video.cashText = Txt("cashText", dialog);
		video.notEnoughCoins = O("notEnoughCoins", dialog, false);

		var hits = O("WeaponBehaiourExtension").AddComponent<WeaponBehaiourExtension>();
		hits.upperLeft = O("upperLeft", hits.gameObject, false);
		hits.upperRight = O("upperRight", hits.gameObject, false);
		hits.lowerLeft = O("lowerLeft", hits.gameObject, false);
		hits.lowerRight = O("lowerRight", hits.gameObject, false);

		O("LevelCompleteTriggerHandler").AddComponent<LevelCompleteTriggerHandler>();
		C<PlantingTrigger>("PlantingTrigger").bombPlantingBtn = O("bombPlantingBtn", ui, false);
		var jump = C<LevelCutSceneEvent>("LevelCutSceneEvent");
		jump.gameObject.AddComponent<BoxCollider>();
		jump.npc = O("npc", null, false);

		g.totalLevels_Parent = O("totalLevels_Parent");
		var prefabs = O("prefabs", null, false);
		// Twenty-six levels, level0 to level25 inclusive, each built hidden under
		// totalLevels_Parent.
		for (int n = 0; n <= 25; n++) Level(n, g.totalLevels_Parent, player, registry, prefabs);

		// Only the survival variant gets the weapon selection screen.
		if (survival)
		{
			var pick = C<SelectionScript>("SelectionScript");
			pick.FPSMain = rig;
			pick._weapons = g.pw;
			pick.SelectionScreen = O("SelectionScreen", ui);
			pick.MainScreen = O("MainScreen", pick.SelectionScreen);
			pick.GunSelection = O("GunSelection", pick.SelectionScreen, false);
			pick.WeaponCycle = O("WeaponCycle", ui);
		}
	}

	/// <summary>Level n: child 0 the spawn point, child 1 the enemies, child 2 the wave manager on
	/// a wave level; the rest from the level's own row below.</summary>
	static void Level(int n, GameObject parent, GameObject player, NPCRegistry registry, GameObject prefabs)
	{
		var lv = O("level" + n, parent, false);
		var h = lv.AddComponent<Level_EventHandler>();
		h.fpsPlayer = player;
		h.npcReg = registry;
		h.playerSpawnPosition = O("playerSpawnPosition", lv).transform;
		// Spawn points sit 10 units apart along x: level 7 spawns at (70, 0, 0).
		h.playerSpawnPosition.position = new Vector3(10 * n, 0, 0);
		var enemies = O("enemies", lv);
		// Level 18 has no fixed enemies and so totalEnemies 0; every other level has two hidden
		// ones.
		h.enemies = n == 18 ? new GameObject[0] : new[] { Npc("enemy1", enemies, false), Npc("enemy2", enemies, false) };
		h.totalEnemies = h.enemies.Length;
		h.alliesSpawningArea = new Transform[0];
		// The chained assignment shares one empty array among the three fields; levels 9 and 20
		// later give them new arrays of their own.
		h.allies = h._originalStuff = h._destructiveStuff = new GameObject[0];
		h.alliesWayPoints = h.wayPoints = new WaypointGroup[0];
		if (n == 18)
		{
			h.waveSystem = true;
			var waves = C<NPC_WaveManager>("NPC_WaveManager", lv);
			waves.firstWave = O("firstWave", lv, false);
			waves.secondWave = O("secondWave", lv, false);
			waves.thirdWave = O("thirdWave", lv, false);
			// Each of the three hidden waves spawns two NPCs, and the first is marked as already
			// spawned with spawning under way.
			waves.firstWaveNumberToBeSpawned = waves.secondWaveNumberToBeSpawned = waves.thirdWaveNumberToBeSpawned = 2;
			waves.spawned_firstWave = waves.startedSpawning = true;
		}
		h.noSpawnAbleWeapon = O("noSpawnAbleWeapon", lv).transform;
		// Levels 3 and 24 get a hidden pow with an Animator and a hidden cutScene; level 11 builds
		// its own cutScene below.
		if (n == 3 || n == 24)
		{
			h.pow = O("pow", lv, false);
			h.pow.AddComponent<Animator>();
			h.cutScene = O("cutScene", lv, false);
		}
		if (n == 3)
		{
			var rescue = C<PlayCutScene>("PlayCutScene", lv);
			rescue.cutScene = O("powCutScene", lv, false);
			// The level 3 cut scene player shares the level's pow object with the level handler.
			rescue.pow = h.pow;
		}
		if (n == 6)
		{
			// The general is active itself but sits under the hidden level, so its Awake waits
			// until level 6 is shown.
			h.generalNPC = Npc("generalNPC", lv, true).GetComponent<AI>();
			h.generalWaypoint = C<WaypointGroup>("generalWaypoint", lv);
		}
		if (n == 9)
		{
			h.alliesSpawningArea = new[] { O("alliesSpawningArea1", lv).transform, O("alliesSpawningArea2", lv).transform };
			// The second spawning area is at (5, 0, 5); the first stays at the origin.
			h.alliesSpawningArea[1].position = new Vector3(5, 0, 5);
			// Allies are built under the hidden prefabs root, so none of them wakes where they
			// stand.
			h.allies = new[] { Npc("ally1", prefabs, true), Npc("ally2", prefabs, true) };
			h.alliesWayPoints = new[] { C<WaypointGroup>("alliesWayPoints1", lv), C<WaypointGroup>("alliesWayPoints2", lv) };
			h.wayPoints = new[] { C<WaypointGroup>("wayPoints", lv) };
		}
		if (n == 11)
		{
			h.containsCutScene = true;
			h.cutScene = O("cutScene", lv, false);
			h.cutScenePart2 = O("cutScenePart2", lv, false);
		}
		if (n == 20)
		{
			h.hasEndDestruction = true;
			h.finalDestination = O("finalDestination", lv, false);
			h._originalStuff = new[] { O("bridge", lv) };
			h._destructiveStuff = new[] { O("destroyedBridge", lv, false) };
			h.TimeHandler = O("TimeHandler", lv);
			// Level 20's timer writes to a text inside its own timerPanel.
			h.TimeHandler.AddComponent<TimeScript>().TimerText = Txt("TimerText", O("timerPanel", lv));
		}
	}

	static void PreGameCutScene()
	{
		var npc = O("npc");
		npc.tag = "NPC";
		// The tagged NPC stands at (10, 0, 10) and is also the look-at script's newTarget.
		npc.transform.position = new Vector3(10, 0, 10);
		npc.AddComponent<Animator>();
		npc.AddComponent<BoxCollider>();
		npc.AddComponent<SWS.splineMove>();

		var blast = C<SpawnExplosionsAndEvents>("SpawnExplosionsAndEvents");
		blast.explosion = O("explosion", null, false);
		blast.fire = O("fire", null, false);
		blast.currentCamera = O("currentCamera");
		blast.currentCamera.AddComponent<SWS.splineMove>().enabled = false;

		var next = C<NextAnimPlayer>("NextAnimPlayer");
		next.Ally = O("Ally");
		next.Ally.AddComponent<Animator>();
		next.nextWaypoint = O("nextWaypoint");
		// The waypoint's collider starts disabled, so Host's "enter nextWaypoint ..." does nothing
		// until a script enables it.
		next.nextWaypoint.AddComponent<BoxCollider>().enabled = false;

		C<PreGameCutScene>("PreGameCutScene").canvas = O("canvas", null, false);

		var look = C<SimpleLookAtScript>("SimpleLookAtScript");
		look.newTarget = npc.transform;
		look.fullEnv = O("fullEnv", null, false);

		var spin = C<Rotate>("Rotate");
		// Spin about the y axis at a speed of 90.
		spin.rot = new Vector3(0, 1, 0);
		spin.speed = 90f;
	}
}
