using UnityEngine;
using System.Collections;

/// <summary>
/// The Spawner must receive the "Spawn" message sent by TriggerSpawn; the attribute guarantees
/// GetComponent in Start finds one.
/// </summary>
[RequireComponent(typeof(Spawner))]
public class SpawnerTimeTrigger : MonoBehaviour
{	
	private Spawner spawner;					// the object this component uses to spawn
	
	public float immediateSpawnInterval = 1.5f;
	public float spawnInterval = 3f;			// the amount of time between spawns
	
	public bool spawnImmediately = true;		// set to true to spawn after the shorter immediate interval

	#region Mono

	// Use this for initialization
	void Start()
	{
		// get the spawner
		spawner = GetComponent<Spawner>();

		// check for immediate spawn
		if (spawnImmediately)
		{
			// The first wait uses the shorter interval so the first object appears sooner; later
			// waits are restarted from OnSpawn with spawnInterval.
			StartCoroutine("WaitAndSpawn", immediateSpawnInterval);
		}
		else
		{
			StartCoroutine("WaitAndSpawn", spawnInterval);
		}
	}

	// Update is called once per frame
	void Update() {
	
	}

	/// <summary>
	/// Waits for a certain amount of time, and then triggers a spawn
	/// </summary>
	/// <param name="spawnWait">the amount of time to wait before spawning</param>
	IEnumerator WaitAndSpawn(float spawnWait)
	{
		// Time is accumulated frame by frame instead of using WaitForSeconds so that paused frames
		// add nothing to the count.
		float timeElapsed = 0;
		while (timeElapsed < spawnWait)
		{
			yield return null;

			// only increase the elapsed time if the game isn't supposed to be paused
			if (!GameState.Instance.isPaused)
			{
				timeElapsed += Time.deltaTime;   
			}
	   
		}
	   
		// Only one spawn per wait; the next wait is started from OnSpawn, so if the spawner never
		// sends OnSpawn back, no further spawn happens.
		TriggerSpawn();
	}
	
	/// <summary>
	/// Tells the spawner to spawn
	/// </summary>
	void TriggerSpawn()
	{
		// tell the spawner to spawn
		spawner.SendMessage("Spawn", SendMessageOptions.DontRequireReceiver);
	}

	#endregion

	#region Receivers

	void OnSpawnerDisabled()
	{
		// The waits are started by name, so stopping by name ends them.
		StopCoroutine("WaitAndSpawn");
	}

	void OnSpawnerEnabled()
	{
		StartCoroutine("WaitAndSpawn", spawnInterval);
	}

	void OnSpawn(Transform spawnedObject)
	{
		// Stopping before restarting keeps at most one pending wait when a spawn happens mid-wait.
		StopCoroutine ("WaitAndSpawn");
		StartCoroutine ("WaitAndSpawn", spawnInterval);
	}

	#endregion
}
