/*
 * Shows the bomb planting button while a Player-tagged collider is inside this trigger and hides
 * it when that collider leaves.
 */
using UnityEngine;

public class PlantingTrigger : MonoBehaviour {


	public GameObject bombPlantingBtn;

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			bombPlantingBtn.SetActive(true);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			bombPlantingBtn.SetActive(false);
		}
	}
}
