using UnityEngine;

/// <summary>
/// Keeps the store's purchase buttons up to date after a purchase, by the same rules as the main
/// menu's own buttons.
/// </summary>
public class StoreHandler_Wrapper : MonoBehaviour {

	public static StoreHandler_Wrapper shw;

	void Awake()
	{
		shw = this;
	}

	public void checkStore()
	{
		MyStoreHandler.myStoreInstance.RemoveAdsButton.SetActive(!ConsoliGSSUtills.areAdsRemoved());
		// The unlock-all button stays visible until every level and all 8 weapons are unlocked.
		Menus_Script_Handler.msh.CheckUnlockWeapons();
		MyStoreHandler.myStoreInstance.unlockAllButton.SetActive(Menus_Script_Handler.msh.unlockAllButton.activeSelf);
	}
}
