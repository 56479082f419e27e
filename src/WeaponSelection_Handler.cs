/*
 * Runs the weapon picker, a camera-space canvas drawn over 3D weapon models. Left and right move
 * through parallel arrays indexed by shownId. Weapons are unlocked with coins and the result is
 * saved per index in PlayerPrefs, and choosing a weapon saves weaponHolding and loads a scene. Two
 * self-restarting coroutines poll every 0.1 s to keep the arrows and the lock and select buttons
 * matching shownId and the saved unlock state. Leaving for an overlay switches the canvas to
 * screen-space overlay and hides the models; backToWeaponSelection and enableWeaponSelection
 * restore camera mode.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WeaponSelection_Handler : MonoBehaviour {

	public Canvas canvas;
	public GameObject weaponsObjects;
	public GameObject weaponCamera;
	public GameObject moveLeft;
	public GameObject moveRight;
	/// <summary>
	/// weapons, weaponStats and cameraLookAt_ZAxis are all indexed by shownId, so the other two
	/// need at least as many entries as weapons.
	/// </summary>
	public GameObject[] weapons;
	public GameObject[] weaponStats;
	public GameObject lockedWeapon;
	public GameObject selectButton;
	public GameObject unlockButton;
	public GameObject unlockEffects;
	public GameObject buyGrandeButton;
	public float[] cameraLookAt_ZAxis;
	public int shownId;
	public int WeaponNumberChecker;
	public bool inWeaponSelection;
	public GameObject unlockAllWeapons;

	/// <summary>
	/// Set by the first instance to be enabled and not cleared on disable.
	/// </summary>
	public static WeaponSelection_Handler wsh; 

	/// <summary>
	/// Each enable restores the 3D view and restarts both polls. The unlock-all button is hidden
	/// only when CheckUnlockWeapons finds every checked index unlocked.
	/// </summary>
	void OnEnable() {
		if (wsh == null) {
			wsh = this;
		}
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		canvas.planeDistance = 7f;
		weaponsObjects.SetActive (true);
		StartCoroutine (checkStatus ());
		StartCoroutine (checkLock ());
		inWeaponSelection = true;
		buyGrandeButton.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt (MyGameConstants.gernadesQuantity, 0) + "";
		Menus_Script_Handler.msh.updateCoins ();
		if (CheckUnlockWeapons ()) {
			unlockAllWeapons.SetActive (false);
		}
	}

	/// <summary>
	/// Runs every 0.1 s by starting a fresh copy of itself after each wait.
	/// </summary>
	IEnumerator checkStatus() {
		if (shownId == 0) {
			moveLeft.SetActive (false);
		} else {
			moveLeft.SetActive (true);
		}
		// The arrows hide at the ends of the list. The poll can lag a quick tap, so moveState also
		// stops at the ends.
		if (shownId == weapons.Length - 1) {
			moveRight.SetActive (false);
		} else {
			moveRight.SetActive (true);
		}
		yield return new WaitForSeconds (.1f);
		StartCoroutine (checkStatus ());
	}

	/// <summary>
	/// Reads key weapon+shownId, where 0 means locked. A locked weapon shows its price from
	/// returnCostOfProduct(shownId); after unlockWeapon the select button appears on the next poll.
	/// </summary>
	IEnumerator checkLock() {
		if (PlayerPrefs.GetInt (MyGameConstants.weapon + shownId, 0) == 0) {
			lockedWeapon.SetActive (true);
			unlockButton.SetActive (true);
			selectButton.SetActive (false);
			lockedWeapon.transform.GetChild (0).GetComponent<Text> ().text = MyStoreHandler.myStoreInstance.returnCostOfProduct (shownId) + "";
		} else {
			lockedWeapon.SetActive (false);
			selectButton.SetActive (true);
			unlockButton.SetActive (false);
		}
		yield return new WaitForSeconds (.1f);
		StartCoroutine (checkLock ());
	}

	/// <summary>
	/// Only the exact strings "Left" and "Right" change the weapon, and neither steps past an end
	/// of the list. Any other string just re-centres the camera.
	/// </summary>
	public void moveState(string direction) {
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		if (direction.Equals ("Left") && shownId > 0) {
			weapons [shownId].SetActive (false);
			weaponStats [shownId].SetActive (false);
			shownId--;
			weapons [shownId].SetActive (true);
			weaponStats [shownId].SetActive (true);
		} else if (direction.Equals ("Right") && shownId < weapons.Length - 1) {
			weapons [shownId].SetActive (false);
			weaponStats [shownId].SetActive (false);
			shownId++;
			weapons [shownId].SetActive (true);
			weaponStats [shownId].SetActive (true);
		}
		moveCamera ();
		unlockEffects.SetActive (false);
	}

	/// <summary>
	/// On success it deducts the price, marks weapon+shownId as 1 and also makes that weapon the
	/// held one. Without enough coins it switches to the overlay canvas and hides the models before
	/// showing the insufficient-coins panel.
	/// </summary>
	public void unlockWeapon() {
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		if (MyStoreHandler.myStoreInstance.getTotalCoins () >= MyStoreHandler.myStoreInstance.returnCostOfProduct (shownId)) {
			MyStoreHandler.myStoreInstance.setTotalCoins (MyStoreHandler.myStoreInstance.getTotalCoins () - MyStoreHandler.myStoreInstance.returnCostOfProduct (shownId));
			unlockButton.SetActive (false);
			lockedWeapon.SetActive (false);
			PlayerPrefs.SetInt (MyGameConstants.weapon + shownId, 1);
			PlayerPrefs.SetInt (MyGameConstants.weaponHolding, shownId);
			unlockEffects.SetActive (true);
			Menus_Script_Handler.msh.updateCoins ();
		} else {
			canvas.renderMode = RenderMode.ScreenSpaceOverlay;
			weaponsObjects.SetActive (false);
			Menus_Script_Handler.msh.insufficientCoins.SetActive (true);
		}
	}

	public void notInWeaponSelection() {
		inWeaponSelection = false;
	}

	/// <summary>
	/// Restores the 3D view only if notInWeaponSelection has not been called since the last enable;
	/// each call starts another pair of polls.
	/// </summary>
	public void enableWeaponSelection() {
		if (inWeaponSelection) {
			Debug.Log ("WeaponsScreen");
			canvas.renderMode = RenderMode.ScreenSpaceCamera;
			canvas.planeDistance = 7f;
			weaponsObjects.SetActive (true);
			StartCoroutine (checkStatus ());
			StartCoroutine (checkLock ());
		} 
	}

	/// <summary>
	/// Product 9 is the grenade price. Only the saved count goes up by one; the label is read back
	/// from PlayerPrefs and animated. Coins are refreshed on both branches.
	/// </summary>
	public void buyGrenade() {
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		if (MyStoreHandler.myStoreInstance.getTotalCoins () >= MyStoreHandler.myStoreInstance.returnCostOfProduct (9)) {
			MyStoreHandler.myStoreInstance.setTotalCoins (MyStoreHandler.myStoreInstance.getTotalCoins () - MyStoreHandler.myStoreInstance.returnCostOfProduct (9));
			PlayerPrefs.SetInt(MyGameConstants.gernadesQuantity,PlayerPrefs.GetInt (MyGameConstants.gernadesQuantity, 0)+1);
			buyGrandeButton.transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetInt (MyGameConstants.gernadesQuantity, 0) + "";
			buyGrandeButton.transform.GetChild (0).GetComponent<Animation> ().Play ();
			if (SoundManager_Script._instance != null) {
				SoundManager_Script._instance.BonusGivenSound ();
			}
		} else {
			canvas.renderMode = RenderMode.ScreenSpaceOverlay;
			weaponsObjects.SetActive (false);
			Menus_Script_Handler.msh.insufficientCoins.SetActive (true);
		}
		Menus_Script_Handler.msh.updateCoins ();
	}

	public void backToWeaponSelection() {
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		canvas.planeDistance = 7f;
		weaponsObjects.SetActive (true);
	}

	public void openStore() {
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		weaponsObjects.SetActive (false);
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Tweens only the camera's x to cameraLookAt_ZAxis[shownId] over 2 s, keeping its current y
	/// and z.
	/// </summary>
	private void moveCamera() {
		iTween.MoveTo (weaponCamera, new Vector3 (cameraLookAt_ZAxis [shownId], weaponCamera.transform.position.y, weaponCamera.transform.position.z), 2f);
	}

	/// <summary>
	/// Saves shownId as weaponHolding, which VideoForAmmoAndGrenade reads to pick the ammo slot. It
	/// then loads scene 5 in story mode or scene 2 in levels mode; with neither flag set, only the
	/// loading screen appears.
	/// </summary>
	public void selectWeapon() {
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		weaponsObjects.SetActive (false);
		Menus_Script_Handler.msh.loadingScreenObject.SetActive (true);
		PlayerPrefs.SetInt (MyGameConstants.weaponHolding, shownId);
		if (Menus_Script_Handler.msh.isStoryMode) {
			SceneManager.LoadScene (5);
		} else if (Menus_Script_Handler.msh.isLevelsMode) {
			SceneManager.LoadScene (2);
		}
	}

	/// <summary>
	/// Whichever way the picker closes, the canvas goes back to overlay mode and the coin display
	/// is refreshed.
	/// </summary>
	void OnDisable() {
		canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		Menus_Script_Handler.msh.updateCoins ();
	}

	/// <summary>
	/// Checks the fixed indices 0–7 regardless of weapons.Length; any index still saved as 0 gives
	/// false.
	/// </summary>
	public bool CheckUnlockWeapons() {
		bool allUnlocked = true;
		for (int i = 0; i < 8; i++) {
			if(PlayerPrefs.GetInt(MyGameConstants.weapon+i,0)==0) {
				allUnlocked = false;
			}
		}
		return allUnlocked;
	}

}
