using UnityEngine;

public class SimpleLookAtScript : MonoBehaviour {
	public Transform newTarget;
	public GameObject fullEnv;
	void Awake()
	{
		// Turned on in Awake, so it is active before any Start runs.
		fullEnv.SetActive(true);
	}
	// Update is called once per frame
	void Update () {
		// Turns toward the target every frame, so newTarget must be assigned.
		transform.LookAt(newTarget.position);
	}
}
