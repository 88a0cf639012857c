using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SpawnerBunnyCount : MonoBehaviour 
{
	private Spawner spawner;
	// Use this for initialization
	void Start () 
	{
		spawner = GetComponent<Spawner>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Every spawn adds one bunny to the game state's count.
	/// </summary>
	void OnSpawn ( Transform spawn)
	{


		GameState.Instance.AddBunny(1);
	}
}
