/*
 * Grants ammo or grenades, either for watching a rewarded video or for 50 coins. The saved weapon
 * index (weaponHolding) selects which weaponOrder slot gets ammo. Each new count is written to
 * PlayerPrefs and then read back into that slot's WeaponBehavior, so the saved and live values
 * agree. A video reward can arrive through the ConsoliAds event, which is attached only while this
 * component is enabled, or through AMenu.reward_call_back. The two clicked flags decide which
 * reward is paid. A purchase lowers the stored coins at once and counts the cash label down step
 * by step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class VideoForAmmoAndGrenade : MonoBehaviour {

	/// <summary>
	/// Set by the matching click method and cleared once the reward is paid; each click sets its
	/// own flag and clears the other.
	/// </summary>
	public bool rewardedAmmoClicked;
	public bool rewardedGrenadeClicked;
	public Button rewardedAmmoButton;
	public Button rewardedGrenadeButton;
	public Text userWillhaveAmmoText_Buy;
	public Text userWillhaveAmmoText_vid;
	public Text cashText;
	public GameObject notEnoughCoins;
	public GameObject BuyAmmoDialogue;

	/// <summary>
	/// Step counter shared by the cashSubtraction chain: starting from 0, the coin sound plays on
	/// steps 4, 7, 10 and so on, because a step that finds 3 resets it to 0 and then increments it
	/// to 1.
	/// </summary>
	private int count;

	/// <summary>
	/// The coin label is refreshed only when the store instance exists; the ammo texts are
	/// recomputed on every enable, so they follow the weapon saved by the selection screen.
	/// </summary>
	void OnEnable() {
		ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
		if (MyStoreHandler.myStoreInstance != null) {
			cashText.text = MyStoreHandler.myStoreInstance.getTotalCoins () + "";
		}
		assignHowMuchUserWillHaveAmmo ();	
	}

	/// <summary>
	/// Shows the amounts that addAmmo_buy and addAmmo_Vid would add for the saved index; each video
	/// amount is half the purchase amount. Indices outside 0–5 leave both texts unchanged.
	/// </summary>
	private void assignHowMuchUserWillHaveAmmo() {
		if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 0) {
			userWillhaveAmmoText_Buy.text = "30";
			userWillhaveAmmoText_vid.text = "15";
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 1) {
			userWillhaveAmmoText_Buy.text = "150";
			userWillhaveAmmoText_vid.text = "75";
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 2) {
			userWillhaveAmmoText_Buy.text = "150";
			userWillhaveAmmoText_vid.text = "75";
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 3) {
			userWillhaveAmmoText_Buy.text = "30";
			userWillhaveAmmoText_vid.text = "15";
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 4) {
			userWillhaveAmmoText_Buy.text = "300";
			userWillhaveAmmoText_vid.text = "150";
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 5) {
			userWillhaveAmmoText_Buy.text = "30";
			userWillhaveAmmoText_vid.text = "15";
		}
	}

	void OnDisable() {
		ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;
	}

	/// <summary>
	/// Reached from both the ad event and AMenu.reward_call_back; clearing each flag after paying
	/// means a second call for the same video pays nothing.
	/// </summary>
	private void rewardedAdCompleted() {
		if (rewardedAmmoClicked) {
			addAmmo_Vid ();
			rewardedAmmoClicked = false;
			rewardedAmmoButton.interactable = true;
		}

		if (rewardedGrenadeClicked) {
			// Adds one grenade to slot 8's count. Slot 8 then mirrors the saved count.
			PlayerPrefs.SetInt (MyGameConstants.gernadesQuantity, Gameplay_Script_Handler.gsh.pw.weaponOrder [8].GetComponent<WeaponBehavior> ().ammo + 1);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [8].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.gernadesQuantity, 0);
			rewardedGrenadeClicked = false;
			rewardedGrenadeButton.interactable = true;
		}
	}

	/// <summary>
	/// Maps the saved index to a weaponOrder slot and a key suffix: 0 to slot 3 and suffix 1, 1 to
	/// 4/2, 2 to 5/3, 3 to 2/4, 4 to 6/5, 5 to 7/6. The amount is added to the live ammo, saved,
	/// then read back into the slot. Example: index 1 with 40 rounds saves 115 under suffix 2. Any
	/// other index adds nothing.
	/// </summary>
	private void addAmmo_Vid() {
		if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 0) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"1", Gameplay_Script_Handler.gsh.pw.weaponOrder [3].GetComponent<WeaponBehavior> ().ammo + 15);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [3].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"1", 30);
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 1) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"2", Gameplay_Script_Handler.gsh.pw.weaponOrder [4].GetComponent<WeaponBehavior> ().ammo + 75);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [4].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"2", 150);
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 2) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"3", Gameplay_Script_Handler.gsh.pw.weaponOrder [5].GetComponent<WeaponBehavior> ().ammo + 75);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [5].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"3", 150);
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 3) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"4", Gameplay_Script_Handler.gsh.pw.weaponOrder [2].GetComponent<WeaponBehavior> ().ammo + 15);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [2].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"4", 30);
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 4) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"5", Gameplay_Script_Handler.gsh.pw.weaponOrder [6].GetComponent<WeaponBehavior> ().ammo + 150);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [6].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"5", 300);
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 5) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"6", Gameplay_Script_Handler.gsh.pw.weaponOrder [7].GetComponent<WeaponBehavior> ().ammo + 15);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [7].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"6", 30);
		}
	}

	/// <summary>
	/// Uses the same index-to-slot mapping as addAmmo_Vid, with double the amounts to match the
	/// purchase label. Example: index 4 with 10 rounds in slot 6 saves and sets 310.
	/// </summary>
	private void addAmmo_buy() {
		if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 0) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"1", Gameplay_Script_Handler.gsh.pw.weaponOrder [3].GetComponent<WeaponBehavior> ().ammo + 30);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [3].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"1", 30);
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 1) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"2", Gameplay_Script_Handler.gsh.pw.weaponOrder [4].GetComponent<WeaponBehavior> ().ammo + 150);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [4].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"2", 150);
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 2) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"3", Gameplay_Script_Handler.gsh.pw.weaponOrder [5].GetComponent<WeaponBehavior> ().ammo + 150);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [5].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"3", 150);
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 3) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"4", Gameplay_Script_Handler.gsh.pw.weaponOrder [2].GetComponent<WeaponBehavior> ().ammo + 30);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [2].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"4", 30);
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 4) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"5", Gameplay_Script_Handler.gsh.pw.weaponOrder [6].GetComponent<WeaponBehavior> ().ammo + 300);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [6].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"5", 300);
		} else if (PlayerPrefs.GetInt (MyGameConstants.weaponHolding, 0) == 5) {
			PlayerPrefs.SetInt (MyGameConstants.ammoQuantity+"6", Gameplay_Script_Handler.gsh.pw.weaponOrder [7].GetComponent<WeaponBehavior> ().ammo + 30);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [7].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.ammoQuantity+"6", 30);
		}
	}

	/// <summary>
	/// Replaces any earlier reward callback, and clears the grenade flag so the next finished video
	/// pays ammo only. The button stays disabled until the reward arrives or delayedBoolChecker
	/// re-enables it a second later.
	/// </summary>
	public void rewardedAmmoClick() {
		rewardedAmmoClicked = true;
		rewardedGrenadeClicked = false;
		rewardedAmmoButton.interactable = false;
		AMenu.reward_call_back = (() => {
			rewardedAdCompleted ();
		});
		ConsoliGSSUtills.showRewardedVideo ();
		StartCoroutine (delayedBoolChecker ());
	}

	/// <summary>
	/// Mirror of rewardedAmmoClick: only the grenade flag is left set, so a finished video pays one
	/// grenade.
	/// </summary>
	public void rewardedGrenadeClick() {
		rewardedGrenadeClicked = true;
		rewardedAmmoClicked = false;
		rewardedGrenadeButton.interactable = false;
		AMenu.reward_call_back = (() => {
			rewardedAdCompleted ();
		});
		ConsoliGSSUtills.showRewardedVideo ();
		StartCoroutine (delayedBoolChecker ());
	}

	/// <summary>
	/// The coin total is read before it is lowered, so the coroutine counts the label from the old
	/// total down to 50 less, while the stored total drops at once. Example: 120 coins shows 120
	/// counting down to 70.
	/// </summary>
	public void buyAmmoButton() {
		if (MyStoreHandler.myStoreInstance.getTotalCoins () >= 50) {
			StartCoroutine (cashSubtraction (MyStoreHandler.myStoreInstance.getTotalCoins (), MyStoreHandler.myStoreInstance.getTotalCoins () - 50));
			MyStoreHandler.myStoreInstance.setTotalCoins (MyStoreHandler.myStoreInstance.getTotalCoins () - 50);
			addAmmo_buy ();
		} else {
			notEnoughCoins.SetActive(true);
		}
	}

	/// <summary>
	/// Costs the same 50 coins as ammo and uses the same label countdown.
	/// </summary>
	public void buyGrenadeButton() {
		if (MyStoreHandler.myStoreInstance.getTotalCoins () >= 50) {
			StartCoroutine (cashSubtraction (MyStoreHandler.myStoreInstance.getTotalCoins (), MyStoreHandler.myStoreInstance.getTotalCoins () - 50));
			MyStoreHandler.myStoreInstance.setTotalCoins (MyStoreHandler.myStoreInstance.getTotalCoins () - 50);
			// Adds two grenades to the count.
			PlayerPrefs.SetInt (MyGameConstants.gernadesQuantity, Gameplay_Script_Handler.gsh.pw.weaponOrder [8].GetComponent<WeaponBehavior> ().ammo + 2);
			Gameplay_Script_Handler.gsh.pw.weaponOrder [8].GetComponent<WeaponBehavior> ().ammo = PlayerPrefs.GetInt (MyGameConstants.gernadesQuantity, 0);
		} else {
			notEnoughCoins.SetActive(true);
		}
	}

	/// <summary>
	/// Re-enables the button of a video that has not paid yet, so a skipped or failed ad cannot
	/// leave it disabled. The flag stays, so a video that ends later still pays. A click on the
	/// other button clears it.
	/// </summary>
	IEnumerator delayedBoolChecker() {
		yield return new WaitForSeconds (1f);
		if (rewardedAmmoClicked) {
			rewardedAmmoButton.interactable = true;
		}
		if (rewardedGrenadeClicked) {
			rewardedGrenadeButton.interactable = true;
		}
	}

	/// <summary>
	/// Each step waits, lowers the shown number by one and starts a fresh coroutine for the next
	/// step, so a 50-coin purchase runs 51 chained steps. If the dialogue closes mid-count, the
	/// label jumps to the stored total and the sound counter resets. The chain stops once total
	/// equals final.
	/// </summary>
	IEnumerator cashSubtraction (int total,int final)
	{
		yield return new WaitForSeconds (0.001f);
		if (BuyAmmoDialogue.activeInHierarchy) {
			if (SoundManager_Script._instance != null && count == 3) {
				SoundManager_Script._instance.CoinsSound ();
				count = 0;
			}
			count++;
			if (total != final) {
				total--;
				cashText.text = total.ToString ();
				StartCoroutine (cashSubtraction (total, final));
			}
		} else {
			cashText.text = MyStoreHandler.myStoreInstance.getTotalCoins () + "";
			count = 0;
		}
	}

}
