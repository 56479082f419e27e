/*
 * Spins the transform at rot times speed degrees per second until StopRotation, which is
 * permanent.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public Vector3 rot;
	public float speed;

	private bool stopped;

	void FixedUpdate () 
	{
		if(!stopped)
		{
			transform.Rotate(rot*speed*Time.deltaTime);
		}

	}

	public void StopRotation()
	{
		stopped = true;
	}
}
