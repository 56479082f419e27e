/*
 * Drives the pre-game menu by switching panels on and off, and passes a chosen gun index to the
 * player's weapon component before showing the game view.
 */
using UnityEngine;

public class SelectionScript : MonoBehaviour {

    public GameObject FPSMain;
    public GameObject SelectionScreen;
    public GameObject MainScreen;
    public GameObject GunSelection;
    public PlayerWeapons _weapons;
    public GameObject WeaponCycle;

    public void WeaponSelectionPressed()
    {
        GunSelection.SetActive(true);
        MainScreen.SetActive(false);
    }

    public void BackButtonPressed()
    {
        MainScreen.SetActive(true);
        GunSelection.SetActive(false);
    }

    public void AllWeaponPressed()
    {
        SelectionScreen.SetActive(false);
        FPSMain.SetActive(true);
    }

    /// <summary>
    /// Restores MainScreen before hiding the whole selection screen, so the menu reopens on its
    /// main panel; unlike AllWeaponPressed it also hides WeaponCycle.
    /// </summary>
    public void GunSelected(int gun)
    {
        _weapons.firstWeapon = gun;
        WeaponCycle.SetActive(false);
        MainScreen.SetActive(true);
        GunSelection.SetActive(false);
        SelectionScreen.SetActive(false);
        FPSMain.SetActive(true);
    }
}
