/*
 * Drives the pre-game cut scene and the survival gun menu through the shared Play helpers, which
 * load scenes by index and run string commands such as wait, enter and click. Each step checks the
 * resulting object state: one test follows the cut scene until it hands over to scene 2, and the
 * other follows survival selection until the player is armed.
 */
using UnityEngine;
using Xunit;
using static Play;

public class CutSceneTests
{
	[Fact]
	public void PreGameCutSceneRunsToTheCampaign()
	{
		Fresh();
		Load(4);
		// A short wait lets the freshly loaded scene run its start-up before the first checks.
		Do("wait 0.02");
		Assert.True(Active("fullEnv"));
		Assert.Equal(45f, Find("SimpleLookAtScript").transform.eulerAngles.y, 3);
		Assert.True(Find("Rotate").transform.eulerAngles.y > 0);
		Do("enter SpawnExplosionsAndEvents npc");
		Assert.True(Active("explosion") && Active("fire"));
		Do("wait 2");
		Assert.True(Find("currentCamera").GetComponent<SWS.splineMove>().enabled);
		Do("wait 4");
		Assert.False(Active("currentCamera"));
		Do("enter NextAnimPlayer npc");
		Assert.True(Find("npc").GetComponent<SWS.splineMove>().paused);
		Do("wait 1");
		Assert.True(Find("Ally").GetComponent<Animator>().GetBool("newAnim"));
		Do("wait 1");
		Assert.False(Find("npc").GetComponent<SWS.splineMove>().paused);
		Assert.True(Find("nextWaypoint").GetComponent<BoxCollider>().enabled);
		Do("click Rotate StopRotation");
		// The angle is captured after StopRotation, so the later equality shows that entering the
		// cut scene does not turn the object any further.
		float angle = Find("Rotate").transform.eulerAngles.y;
		Do("enter PreGameCutScene npc", "wait 2");
		Assert.True(Find("npc").GetComponent<Animator>().GetBool("idle"));
		Assert.True(Active("canvas"));
		Assert.Equal(angle, Find("Rotate").transform.eulerAngles.y);
		// Timeline after entering: 2 s plus 3.9 s is 5.9 s and the scene is still 4. The extra 0.1
		// s reaches 6 s and the scene switches to 2, so the handover falls between those two
		// points.
		Do("wait 3.9");
		Assert.Equal(4, Scene);
		Do("wait 0.1");
		Assert.Equal(2, Scene);
	}

	[Fact]
	public void SurvivalGunSelectionSwitchesScreensAndArmsTheChosenGun()
	{
		Fresh();
		// Five unlocked levels let the survival button proceed; MenuTests shows a fresh profile
		// stays on scene 1.
		PlayerPrefs.SetInt(MyGameConstants.unlockedLevels, 5);
		Load(1);
		Do("click Menus_Script_Handler playButton", "click Menus_Script_Handler playSurvivalMode", "wait 0.02");
		Assert.False(Active("FPSMain"));
		Do("click SelectionScript WeaponSelectionPressed");
		Assert.True(Active("GunSelection"));
		Assert.False(Active("MainScreen"));
		Do("click SelectionScript BackButtonPressed");
		Assert.True(Active("MainScreen"));
		Do("click SelectionScript GunSelected 5");
		Assert.False(Active("SelectionScreen") || Active("WeaponCycle"));
		Assert.True(Active("FPSMain"));
		Assert.Equal(5, Gameplay_Script_Handler.gsh.pw.currentWeapon);
		Assert.True(Active("slot5"));
		Assert.False(Active("slot0"));
	}
}
