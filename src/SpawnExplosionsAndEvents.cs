/*
 * When a spline mover enters, turns on the explosion and fire, enables currentCamera's splineMove
 * two seconds later and deactivates that camera four seconds after that.
 */
using UnityEngine;
using System.Collections;

public class SpawnExplosionsAndEvents : MonoBehaviour {

	public GameObject explosion;
	public GameObject fire;
	public GameObject currentCamera;

	void OnTriggerEnter(Collider col)
	{
		if(col.transform.GetComponent<SWS.splineMove>())
		{
			explosion.SetActive(true);
			fire.SetActive(true);
			StartCoroutine(delayedNextCamera());

		}
	}


	IEnumerator delayedNextCamera()
	{
		yield return new WaitForSeconds(2);
		currentCamera.GetComponent<SWS.splineMove>().enabled = true;
		yield return new WaitForSeconds(4);
		currentCamera.SetActive(false);
	}
}
