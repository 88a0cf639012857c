/*
 * Turns clicks on the hat into spawns. Start finds the scene's BunnyHatHead and fills in the
 * magic-hat particle and Spawner when they are not set. Each click, unless the game is paused,
 * sends Spawn to this object's components and may emit a burst of magic particles.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class SpawnerClickTrigger : MonoBehaviour 
{
	public BunnyHatHead myBunnyHatHead;
	public ParticleSystem magicHatParticle;
	public ParticleSystem.EmissionModule _magicHatParticleEmission { get; set; }
	public static int spawnsClicks = 0;
	public Spawner mySpawner;

	bool isDisablePrank = true;
	void Start () 
	{
		
		myBunnyHatHead = FindObjectOfType(typeof(BunnyHatHead)) as BunnyHatHead;
		if(magicHatParticle == null)
		{
			// The emission module is cached only when the particle is found by name, not when it
			// is set in the inspector.
			magicHatParticle = GameObject.Find("MagicHatParticle").GetComponent<ParticleSystem>();
			_magicHatParticleEmission = magicHatParticle.emission;
		}
		if(mySpawner == null)
		{
			mySpawner = GetComponent<Spawner>();
		}
		StartCoroutine (UIPopText ());
	}
	
	void Update () 
	{
	}
	void OnMouseDown()
	{
		if(GameState.Instance.isPaused)
			return;
		
			StartCoroutine (UIPopText ());
			SendMessage("Spawn");
			// This check runs after Spawn, so the count already includes a bunny spawned by this
			// click; the burst shows for counts up to 2.
			if(mySpawner.spawnedObjects <= 2)
			{
				Debug.Log("Particle emit!");
				magicHatParticle.Emit(10);
			}
		
		
	}
	
	/// <summary>
	/// Sends Spawn every 0.5 seconds for as long as the coroutine runs.
	/// </summary>
	IEnumerator SpawnInfinite ()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			SendMessage("Spawn");
		}
	}

	IEnumerator UIPopText ()
	{
	        yield return new WaitForSeconds(0.5f);
	}
}
