/*
 * Sets up a level when the scene starts and watches for its end. Start marks saved weapons as
 * owned. delayedStartLevel then moves the player to the spawn point and equips the saved held
 * weapon with its saved ammo. It also starts two quarter-second loops that write ammo back to
 * PlayerPrefs, spawns allies and applies tweaks keyed on
 * Gameplay_Script_Handler.gsh.selectedLevel_Prefs. LateUpdate waits for totalEnemies to read zero
 * and starts one ending, guarded by the onceUpdate latch. CompletedAllTargets sets the same latch
 * from outside, optionally swaps in the destroyed scenery, and shows the level-complete dialog.
 */
using UnityEngine;
using System.Collections;

public class Level_EventHandler : MonoBehaviour {

	[Header("Enemies in Level and Enemies in Enemy Spawning Areas")]
	public GameObject fpsPlayer;
	public Transform playerSpawnPosition;
	[Header("Enemies in Level and Enemies in Enemy Spawning Areas")]
	public Transform[] enemySpawningArea;
	public GameObject[] enemies;

	[Header("NPC Allies")]
	public Transform[] alliesSpawningArea;
	public GameObject[] allies;
	/// <summary>
	/// Index of the next ally to spawn and the count spawned so far. spawnAlliesNPC advances it, so
	/// it must be 0 before the first call for every area to get an ally.
	/// </summary>
	public int alliesSpawned;

	public WaypointGroup[] alliesWayPoints;

	[Header("Total Enemies to kill in Level")]
	public int totalEnemies;
	[Header ("Weapon Status")]
	public bool giveRifle;
	public bool	giveSniper;
	public bool	giveThomspon;
	public bool	giveGranade;
	[Header("Other Variables")]
	bool onceUpdate;
	public bool doubleEnemyHealth;
	public bool waveSystem;
	public bool containsCutScene;
	int currentEnemyNumberSpawned;
	int areaToSpawn;
	public Transform noSpawnAbleWeapon;
	public NPCRegistry npcReg;
	/// <summary>
	/// Only its length is read here: any entry makes delayedStartLevel run delayedAI_Renabler.
	/// </summary>
	public WaypointGroup[] wayPoints;



	public AI generalNPC;
	public WaypointGroup generalWaypoint;

	public GameObject pow;

	public GameObject removeHouse;

	//CutScene specific stuff: CutScene1 && CutScene2 
	public GameObject cutScene;
	public GameObject cutScenePart2;
	public GameObject TimeHandler;



	//CutScene specific stuff: Destruciton ||End Of Game Destruction!
	public bool hasEndDestruction;
	public GameObject finalDestination;
	/// <summary>
	/// Objects hidden, while _destructiveStuff is shown, by CompletedAllTargets when
	/// hasEndDestruction is set.
	/// </summary>
	public GameObject[] _originalStuff;
	public GameObject[] _destructiveStuff;
	
	void Start () {
		// The FPSPlayer's weaponObj must carry PlayerWeapons, and weaponOrder needs at least
		// maxWeapons entries.
		PlayerWeapons playerW=fpsPlayer.GetComponent<FPSPlayer>().weaponObj.GetComponent<PlayerWeapons>();
		int maxWeapons=playerW.maxWeapons;
		for(int i=0; i<maxWeapons; i++){
			// A stored 1 under weapon+i marks slot i as owned. A missing key reads as 0 and leaves
			// the slot as the prefab set it.
			if(PlayerPrefs.GetInt(MyGameConstants.weapon+i,0)==1){
				playerW.weaponOrder[i].GetComponent<WeaponBehavior>().haveWeapon=true;
			}
		}

		StartCoroutine(delayedStartLevel());
	}

	IEnumerator delayedStartLevel(){
		// The player's parent is activated first, so the player is live during the one-second wait
		// before being moved to the spawn point.
		fpsPlayer.transform.parent.gameObject.SetActive(true);
		yield return new WaitForSeconds(1);
		fpsPlayer.transform.position=playerSpawnPosition.position;
		print("currentWeapon = "+PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0));
		
		// Outside story mode, level 1 skips the whole chain below; in story mode the same chain
		// runs for every level.
		if(!Gameplay_Script_Handler.gsh.isInStoryMode)
		{
			// weaponHolding picks the slot to equip: 0→3, 1→4, 2→5, 3→2, 4→6, 5→7, 6→9, 7→10. Any
			// other value equips nothing. For example, holding 1 marks slot 4 owned, selects it,
			// and loads ammo from ammoQuantity+"2", or 120 if that key was never saved.
			if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==0){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[3].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(3, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[3].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"1",30);
				
			}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==1){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[4].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(4, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[4].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"2",120);
				
			}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==2){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[5].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(5, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[5].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"3",120);
				
			}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==3){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[2].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(2, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[2].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"4",30);
				
			}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==4){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[6].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(6, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[6].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"5",300);
				
			}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==5){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[7].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(7, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[7].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"6",30);
				
			}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==6){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[9].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(9, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[9].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"6",30);
				
			}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==7){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[10].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(10, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[10].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"6",30);
				
			}
		}else{
			// Same holding-to-slot mapping, ammo keys and defaults as above, without the level-1
			// check.
			if(PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==0){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[3].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(3, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[3].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"1",30);
				
			}else if(PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==1){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[4].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(4, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[4].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"2",120);
				
			}else if(PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==2){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[5].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(5, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[5].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"3",120);
				
			}else if(PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==3){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[2].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(2, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[2].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"4",30);
				
			}else if(PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==4){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[6].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(6, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[6].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"5",300);
				
			}else if(PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==5){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[7].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(7, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[7].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"6",30);
				
			}else if(PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==6){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[9].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(9, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[9].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"6",30);
				
			}else if(PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==7){
				Gameplay_Script_Handler.gsh.pw.weaponOrder[10].GetComponent<WeaponBehavior>().haveWeapon=true;
				StartCoroutine (Gameplay_Script_Handler.gsh.pw.SelectWeapon(10, false, false));
				Gameplay_Script_Handler.gsh.pw.weaponOrder[10].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.ammoQuantity+"6",30);
				
			}
		}




		
		// Slot 8 holds grenades. Its count comes from gernadesQuantity, 0 if unsaved, and
		// grenadeText keeps that key current from here on.
		Gameplay_Script_Handler.gsh.pw.weaponOrder[8].GetComponent<WeaponBehavior>().ammo=PlayerPrefs.GetInt(MyGameConstants.gernadesQuantity,0);
		StartCoroutine (grenadeText ());
		StartCoroutine (ammoText ());











		// Allies spawn
		if(alliesSpawningArea.Length>0 && alliesSpawningArea[0]!=null){spawnAlliesNPC();}

		// On level 1 without a cutscene, slot 3 is emptied of reserve and loaded rounds and the
		// grenade object is hidden. This runs after the ammo load above, so it overrides whatever
		// was restored.
		if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs==1 && !containsCutScene){Gameplay_Script_Handler.gsh.pw.weaponOrder[3].GetComponent<WeaponBehavior>().ammo=0;Gameplay_Script_Handler.gsh.pw.weaponOrder[3].GetComponent<WeaponBehavior>().bulletsLeft=0;Gameplay_Script_Handler.gsh.granade.SetActive(false);}
		else if(	Gameplay_Script_Handler.gsh.selectedLevel_Prefs==13 || Gameplay_Script_Handler.gsh.selectedLevel_Prefs==14 || Gameplay_Script_Handler.gsh.selectedLevel_Prefs==15 ||
		          	Gameplay_Script_Handler.gsh.selectedLevel_Prefs==23 || Gameplay_Script_Handler.gsh.selectedLevel_Prefs==8  || Gameplay_Script_Handler.gsh.selectedLevel_Prefs==22 ||
		            Gameplay_Script_Handler.gsh.selectedLevel_Prefs==9  || Gameplay_Script_Handler.gsh.selectedLevel_Prefs==19 || Gameplay_Script_Handler.gsh.selectedLevel_Prefs==25 ||
		   			Gameplay_Script_Handler.gsh.selectedLevel_Prefs==12 )
		{
			// These levels get thinner fog and brighter light, and lose the sprint button and
			// joystick; removeHouse is hidden only if assigned.
			RenderSettings.fogDensity=0.006f;
			Gameplay_Script_Handler.gsh.directionalLight.GetComponent<Light>().intensity=1.5f;

			Gameplay_Script_Handler.gsh.sprintButton.SetActive(false);
			Gameplay_Script_Handler.gsh.joystick.SetActive(false);
			if(removeHouse){removeHouse.SetActive(false);}

		}else if(	Gameplay_Script_Handler.gsh.selectedLevel_Prefs==5 || Gameplay_Script_Handler.gsh.selectedLevel_Prefs==6 || 
		         	Gameplay_Script_Handler.gsh.selectedLevel_Prefs==21 || Gameplay_Script_Handler.gsh.selectedLevel_Prefs==10 || 
		      		Gameplay_Script_Handler.gsh.selectedLevel_Prefs==16
		 )
		{
			// These levels raise both current and maximum hit points to 300.
			fpsPlayer.GetComponent<FPSPlayer>().hitPoints=300;
			fpsPlayer.GetComponent<FPSPlayer>().maximumHitPoints=300;


		}
		
		// Waypoint levels briefly pause registered NPCs once the level has started.
		if(wayPoints.Length>0){StartCoroutine(delayedAI_Renabler());}

	}

	/// <summary>
	/// Every quarter second, shows slot 8's ammo and saves it. Each run starts the next and then
	/// ends, so a single chain keeps going until this object is deactivated or destroyed.
	/// </summary>
	IEnumerator grenadeText(){
		Gameplay_Script_Handler.gsh.granadeText.text=Gameplay_Script_Handler.gsh.pw.weaponOrder[8].GetComponent<WeaponBehavior>().ammo.ToString();
		PlayerPrefs.SetInt(MyGameConstants.gernadesQuantity,Gameplay_Script_Handler.gsh.pw.weaponOrder[8].GetComponent<WeaponBehavior>().ammo);
		yield return new WaitForSeconds (0.25f);
		StartCoroutine(grenadeText());
	}
	/// <summary>
	/// Same quarter-second loop for the held weapon. It saves the slot's ammo under the key
	/// delayedStartLevel loaded it from, for holdings 0 to 5 and never on level 1. weaponHolding is
	/// reread on each pass.
	/// </summary>
	IEnumerator ammoText(){
		if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==0){
			PlayerPrefs.SetInt(MyGameConstants.ammoQuantity+"1",Gameplay_Script_Handler.gsh.pw.weaponOrder[3].GetComponent<WeaponBehavior>().ammo);
			
		}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==1){
			PlayerPrefs.SetInt(MyGameConstants.ammoQuantity+"2",Gameplay_Script_Handler.gsh.pw.weaponOrder[4].GetComponent<WeaponBehavior>().ammo);
			
		}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==2){
			PlayerPrefs.SetInt(MyGameConstants.ammoQuantity+"3",Gameplay_Script_Handler.gsh.pw.weaponOrder[5].GetComponent<WeaponBehavior>().ammo);
			
		}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==3){
			PlayerPrefs.SetInt(MyGameConstants.ammoQuantity+"4",Gameplay_Script_Handler.gsh.pw.weaponOrder[2].GetComponent<WeaponBehavior>().ammo);
			
		}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==4){
			PlayerPrefs.SetInt(MyGameConstants.ammoQuantity+"5",Gameplay_Script_Handler.gsh.pw.weaponOrder[6].GetComponent<WeaponBehavior>().ammo);
			
		}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=1 && PlayerPrefs.GetInt(MyGameConstants.weaponHolding,0)==5){
			PlayerPrefs.SetInt(MyGameConstants.ammoQuantity+"6",Gameplay_Script_Handler.gsh.pw.weaponOrder[7].GetComponent<WeaponBehavior>().ammo);
			
		}
		yield return new WaitForSeconds (0.25f);
		StartCoroutine(ammoText());
	}

	//NPC_WaveManager
	public void enableEnemies(){
		// Every entry must be non-null. All listed enemies are activated, then, on wave levels, a
		// NPC_WaveManager found on this object or its children is told to spawn.
		for(int j=0; j<enemies.Length; j++){enemies[j].SetActive(true);}
		if(waveSystem && GetComponentInChildren<NPC_WaveManager>()){
			GetComponentInChildren<NPC_WaveManager>().spawnNPC();
		}
	}

	public void spawnAlliesNPC(){
		// Spawns one ally per call and recurses until every spawning area is used. With 3 areas,
		// calls run with alliesSpawned 0, 1 and 2 and stop at 3. allies, and alliesWayPoints if
		// non-empty, need at least as many entries as alliesSpawningArea. The spawned prefab needs
		// AI and CharacterDamage on these levels.
		if(alliesSpawned<alliesSpawningArea.Length){
			GameObject ally=Instantiate(allies[alliesSpawned], alliesSpawningArea[alliesSpawned].transform.position, alliesSpawningArea[alliesSpawned].transform.rotation) as GameObject;
			alliesSpawned++;


			// On levels 9, 22, 15, 12 and 23, allies hold their route instead of following the
			// player and get 200 hit points.
			if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs==9 || Gameplay_Script_Handler.gsh.selectedLevel_Prefs==22){

				ally.GetComponent<AI>().followPlayer=false;
				ally.GetComponent<CharacterDamage>().hitPoints=200;
				
				}else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs==15 || Gameplay_Script_Handler.gsh.selectedLevel_Prefs==12 ||
				         Gameplay_Script_Handler.gsh.selectedLevel_Prefs==23){
			
				ally.GetComponent<AI>().followPlayer=false;
				ally.GetComponent<CharacterDamage>().hitPoints=200;
			}
			// Each ally takes the route at its own index, before the call below spawns the rest.
			if(alliesWayPoints.Length>0){ally.GetComponent<AI>().waypointGroup=alliesWayPoints[alliesSpawned-1];}
			spawnAlliesNPC();
		}
	}


	public void spawnEnemies(){
		if(areaToSpawn<totalEnemies){
		}
	}

	

	/// <summary>
	/// After 1.5 seconds, disables every registered NPC component, then re-enables them 4 seconds
	/// later. Count is reread on each loop, so NPCs registered in between are re-enabled too.
	/// </summary>
	IEnumerator delayedAI_Renabler(){
		yield return new WaitForSeconds(1.5f);
		for(int i=0; i<npcReg.Npcs.Count; i++){npcReg.Npcs[i].enabled=false;}
		
		yield return new WaitForSeconds(4);
		for(int j=0; j<npcReg.Npcs.Count; j++){npcReg.Npcs[j].enabled=true;}

	}

	
	void LateUpdate () {

		// Normal end: no enemies left, no ending started yet, not a wave level, and not level 3 or
		// 24, which are handled below. End-destruction levels show the objective dialog and
		// activate finalDestination; others show level complete.
		if(totalEnemies==0 && !onceUpdate && !waveSystem && Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=3 && Gameplay_Script_Handler.gsh.selectedLevel_Prefs!=24){
			onceUpdate=true;
			if(hasEndDestruction){
				StartCoroutine(delayedShowDialoug());
				finalDestination.SetActive(true);
			}else{
				StartCoroutine(delayedLevelComlete());
			}
		}else{

			//Outside story mode, show the secondary objective dialog
			if(!Gameplay_Script_Handler.gsh.isInStoryMode){
				// && binds tighter than ||, so this reads as the full condition with level 3, or
				// the full condition with level 24.
				if(totalEnemies==0 && !onceUpdate && !waveSystem && Gameplay_Script_Handler.gsh.selectedLevel_Prefs==3 ||
					totalEnemies==0 && !onceUpdate && !waveSystem && Gameplay_Script_Handler.gsh.selectedLevel_Prefs==24){
					onceUpdate=true;
					// The pow object appears with the secondary-objective dialog.
					pow.SetActive(true);
					StartCoroutine(delayedShowDialoug());
				}
			}



			// In story mode, level 3 plays the cutscene instead of the dialog.
			if(Gameplay_Script_Handler.gsh.isInStoryMode && totalEnemies==0 && !onceUpdate && !waveSystem && Gameplay_Script_Handler.gsh.selectedLevel_Prefs==3){
				onceUpdate=true;
				StartCoroutine(delayedCutScene());
			}
			
		}
	}

	IEnumerator delayedCutScene(){
		// Buttons are hidden at once; the cutscene object is activated after one second.
		Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
		yield return new WaitForSeconds(1f);
		cutScene.SetActive(true);
	}
	IEnumerator delayedShowDialoug(){
		// Waits one second, then opens secondary objective 0.
		yield return new WaitForSeconds(1f);
		Gameplay_Script_Handler.gsh.openSecondaryObjective(0);
	}
	IEnumerator delayedLevelComlete(){
		// Buttons are hidden at once, and the level-complete dialog follows three seconds later.
		Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
		yield return new WaitForSeconds(3);
		Gameplay_Script_Handler.gsh.level_complete_dailoug();
	}
	//Cutscene triggered, show destruction and level_compete dialoug after delay.
	public void CompletedAllTargets(){
		// Setting the latch first keeps LateUpdate from starting another ending afterwards.
		onceUpdate=true;
		if(hasEndDestruction){
			// Destroyed versions are shown before the originals are hidden; every entry in both
			// arrays must be non-null.
			for(int i=0; i<_destructiveStuff.Length;i++){_destructiveStuff[i].SetActive(true);}
			for(int i=0; i<_originalStuff.Length;i++){_originalStuff[i].SetActive(false);}
		}
		
		// Unity cannot start a coroutine on an inactive object, so the dialog and the timer hiding
		// are both skipped then.
		if(this.gameObject.activeInHierarchy){
			StartCoroutine(delayedLevelComlete());
			
			if(TimeHandler!=null){
				// Hides the parent of the timer text, so TimeHandler must carry a TimeScript with
				// TimerText set.
				TimeHandler.GetComponent<TimeScript>().TimerText.transform.parent.gameObject.SetActive(false);
			}
		}
	}
}
