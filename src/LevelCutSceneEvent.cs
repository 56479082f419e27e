/*
 * When a collider whose root is tagged Player enters, sets that collider's Jump_Trigger animator
 * flag, shows the npc, then disables this object's BoxCollider.
 */
using UnityEngine;

public class LevelCutSceneEvent : MonoBehaviour {

	public GameObject npc;

	void OnTriggerEnter(Collider col){
		if(col.transform.root.CompareTag("Player"))
        {
			col.transform.GetComponent<Animator> ().SetBool ("Jump_Trigger", true);

			npc.SetActive (true);

			GetComponent<BoxCollider> ().enabled = false;
		}
	}
	
}
