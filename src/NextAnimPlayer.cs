/*
 * Pauses a spline mover that enters this trigger, plays the Ally's "newAnim" animation one second
 * later, resumes the mover after another second and enables the next waypoint's BoxCollider so the
 * following trigger can fire.
 */
using UnityEngine;
using System.Collections;

public class NextAnimPlayer : MonoBehaviour {

	public GameObject Ally;
	public GameObject nextWaypoint;

	void OnTriggerEnter(Collider col)
	{
		if(col.transform.GetComponent<SWS.splineMove>())
		{
			StartCoroutine(delayedCutScene(col.transform.gameObject));
		}
	}

	IEnumerator delayedCutScene(GameObject mover)
	{
		mover.GetComponent<SWS.splineMove>().Pause(0);
		yield return new WaitForSeconds(1);
		Ally.GetComponent<Animator>().SetBool("newAnim",true);
		yield return new WaitForSeconds(1);
		mover.GetComponent<SWS.splineMove>().Resume();
		nextWaypoint.GetComponent<BoxCollider>().enabled = true;

	}
}
