/*
 * Runs three enemy waves in order, with the spawned_ flags holding which wave is current. Each
 * wave's ToBeSpawned count is public; once the active wave's count reaches 0, Update moves to the
 * next wave, resets spawnedNumber and activates that wave's object. After the third wave it
 * reports level completion to Gameplay_Script_Handler.
 */
using UnityEngine;
using System.Collections;

public class NPC_WaveManager : MonoBehaviour {




	public GameObject firstWave;
	public GameObject secondWave;
	public GameObject thirdWave;
	public Transform[] areasToSpawn;

	public int firstWaveNumberToBeSpawned;
	public int secondWaveNumberToBeSpawned;
	public int thirdWaveNumberToBeSpawned;

	public bool spawned_firstWave;
	public bool spawned_secondWave;
	public bool spawned_thirdWave;

	public bool startedSpawning;

	private int spawnedNumber;


	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Waits two seconds, then activates the current wave as spawnNPC does.
	/// </summary>
	IEnumerator delayedSpawning()
	{
		yield return new WaitForSeconds(2);
		spawnNPC();
	}
	
	/// <summary>
	/// Only the first set flag is examined, in the order first, second, third, and its wave object
	/// is activated only while spawnedNumber is below that wave's count.
	/// </summary>
	public void spawnNPC()
	{
		if(spawned_firstWave)
		{
			if(spawnedNumber < firstWaveNumberToBeSpawned)
			{
				firstWave.SetActive(true);
			}
		}
		
		else if(spawned_secondWave)
		{
			if(spawnedNumber < secondWaveNumberToBeSpawned)
			{
				secondWave.SetActive(true);
			}
		}

		else if(spawned_thirdWave)
		{
			if(spawnedNumber < thirdWaveNumberToBeSpawned)
			{
				thirdWave.SetActive(true);
			}
		}
	}


	// Update is called once per frame
	void Update () {
		if(spawned_firstWave)
		{
			// E.g. when firstWaveNumberToBeSpawned drops to 0, this frame sets spawned_secondWave
			// and activates secondWave if its count is above 0.
			if(firstWaveNumberToBeSpawned == 0 && startedSpawning )
			{
				
				spawned_firstWave = false;
				spawned_secondWave = true;
				spawnedNumber = 0;
				spawnNPC();
			}
		}
		
		else if(spawned_secondWave)
		{
			if(secondWaveNumberToBeSpawned == 0 && startedSpawning)
			{
				
				spawned_secondWave = false;
				spawned_thirdWave = true;
				spawnedNumber = 0;
				spawnNPC();
			}
		}
		
		else if(spawned_thirdWave)
		{
			if(thirdWaveNumberToBeSpawned == 0 && startedSpawning)
			{
				
				// Clearing startedSpawning here makes the block below run on this same frame.
				spawned_thirdWave = false;
				startedSpawning = false;
				spawnedNumber = 0;
				spawnNPC();
			}
		}

		// Runs on any frame where startedSpawning is false, including the first if it starts
		// false, and sets it back to true so the completion call is made once.
		if(!startedSpawning)
		{
			startedSpawning = true;
			Gameplay_Script_Handler.gsh.levelComplete_FailStatus(true);
		}
	}
}
