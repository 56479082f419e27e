/*
 * When an FPSPlayer enters, shows the cut scene, then after one second starts pow's "standUp"
 * animation and hides gameplay buttons, and two seconds later hides the cut scene and opens the
 * level complete dialogue.
 */
using UnityEngine;
using System.Collections;

public class PlayCutScene : MonoBehaviour {


	public GameObject cutScene;
	public GameObject pow;

	void OnTriggerEnter(Collider col)
	{
		if(col.transform.GetComponent<FPSPlayer>())
		{
			StartCoroutine(delayedEnabled());
		}
	}

	IEnumerator delayedEnabled()
	{
		cutScene.SetActive(true);
		yield return new WaitForSeconds(1);
		pow.GetComponent<Animator>().SetBool("standUp",true);
		Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
		yield return new WaitForSeconds(2);
		cutScene.SetActive(false);
		Gameplay_Script_Handler.gsh.level_complete_dailoug();
	}
}
