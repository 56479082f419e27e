/*
 * Completes the level when a collider holding an FPSPlayer component enters this trigger.
 */
using UnityEngine;

public class LevelCompleteTriggerHandler : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		if (col.transform.GetComponent<FPSPlayer> ()) {
            Gameplay_Script_Handler.gsh.levelComplete_FailStatus(true);
		}
	}
}
