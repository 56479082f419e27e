/*
 * When an NPC-tagged root enters, switches its Animator to "idle", shows the canvas two seconds
 * later and loads scene build index 2 after four more seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PreGameCutScene : MonoBehaviour {

	public GameObject canvas;

	void OnTriggerEnter(Collider col)
	{
		if(col.transform.root.CompareTag("NPC"))
		{
			col.transform.root.GetComponent<Animator>().SetBool("idle",true);
			StartCoroutine(enableCanvas());
		}
	}

	IEnumerator enableCanvas()
	{
		yield return new WaitForSeconds(2);
		canvas.SetActive(true);
		yield return new WaitForSeconds(4);
		SceneManager.LoadScene(2);
	}
}
