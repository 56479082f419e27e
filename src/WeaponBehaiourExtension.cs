/*
 * Briefly shows one of four corner objects: a side from 1 to 4 picks the object, and a coroutine
 * hides it again after 0.1 s; any other side does nothing.
 */
using UnityEngine;
using System.Collections;
public class WeaponBehaiourExtension : MonoBehaviour {

	public GameObject upperLeft;
	public GameObject upperRight;
	public GameObject lowerLeft;
	public GameObject lowerRight;

	/// <summary>
	/// Repeated calls for one side each start their own timer, and the first to finish hides the
	/// object.
	/// </summary>
	public void EnableMeshRenderer(int side) {
		switch (side) {
		case 1: upperRight.SetActive (true);
			StartCoroutine (DisableMeshRenderer (upperRight));
			break;
		case 2: lowerRight.SetActive (true); 
			StartCoroutine (DisableMeshRenderer (lowerRight));
			break;
		case 3:upperLeft.SetActive (true);
			StartCoroutine (DisableMeshRenderer (upperLeft));
			break;
		case 4:lowerLeft.SetActive (true);
			StartCoroutine (DisableMeshRenderer (lowerLeft));
			break;
		}
	}

	private IEnumerator DisableMeshRenderer(GameObject obj) {
		yield return new WaitForSeconds (0.1f);
		obj.SetActive (false);
	}

}
