/*
 * Runs a countdown kept in the timer Text and spawns time-boost pickups at fixed positions. Every
 * frame the text is parsed, reduced by deltaTime and written back. savedTime holds the timer value
 * at the last booster event. Once the timer has fallen more than timeToWait below it,
 * ActivateBooster places a booster in a free position, up to ammountOfBoosters at once. Hit
 * TimeBoostCollision children are collected by CheckForTimeBoost, which adds their timeWorth,
 * frees their position and destroys them, and Reset clears all boosters and counters.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class TargetTimeRunner : MonoBehaviour
{
	public Text timer;
	public GameObject timeBooster;
	public GameObject fruitSplat;

	[HeaderAttribute("TimeBooster Vars")]
	public Vector2[] boostPos; 
	public float timeToWait; 
	public float timeBonus; 
	public int ammountOfBoosters;
	private float savedTime;
	public int activeCount;
	public int totalCount;
	/// <summary>
	/// One flag per position, parallel to BoosterPositions, marking which positions hold a booster.
	/// </summary>
	List<bool> BoosterPositionsInUse = new List<bool>();
	List<Vector3> BoosterPositions = new List<Vector3>();


	// Use this for initialization
	void Start ()
	{
		savedTime = 30F;
		for (int i = 0; i < boostPos.Length; i++)
		{
            // Each boostPos entry is scaled by 11 and placed at depth 22.8 to form a spawn point.
            BoosterPositions.Add(new Vector3(boostPos[i].x * 11, boostPos[i].y * 11, 22.8F));
			BoosterPositionsInUse.Add(false);
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer.text = (float.Parse(timer.text) - Time.deltaTime).ToString();

		// With savedTime 30 and timeToWait 5, a booster is tried once the timer drops below 25.
		if (savedTime - float.Parse(timer.text) > timeToWait)
		{
			ActivateBooster();
		}

		if (activeCount > 0)
		{
			CheckForTimeBoost();
		}
	}

	/// <summary>
	/// Initial first Boosters
	/// </summary>
	void ActivateBooster()
	{
		// At the cap nothing spawns, but savedTime still moves, so the next try waits another
		// timeToWait.
		if(activeCount >= ammountOfBoosters)
		{
			savedTime = float.Parse(timer.text); 
			return;
		}

		bool isValid = false;

		while (!isValid)
		{
			// Picks among the first ammountOfBoosters positions until a free one turns up, so
			// boostPos needs at least that many entries. A free one exists here as long as the
			// in-use flags match activeCount.
			int i = Random.Range(0, ammountOfBoosters);

			if (!BoosterPositionsInUse[i])
			{
				isValid = true;
				BoosterPositionsInUse[i] = true;

				// The parent's rotation is cleared while the booster is spawned and parented, then
				// restored, so the booster keeps its place relative to the parent and turns with
				// it.
				Quaternion world = gameObject.transform.rotation;
				gameObject.transform.rotation = Quaternion.identity;
				
				GameObject temp = Instantiate(timeBooster, BoosterPositions[i], Quaternion.identity) as GameObject;
				temp.GetComponent<TimeBoostCollision>().Activate();
				temp.GetComponent<TimeBoostCollision>().timeWorth = timeBonus;
				temp.GetComponent<TimeBoostCollision>().id = i;
				temp.transform.parent = gameObject.transform;

				gameObject.transform.rotation = world;
				activeCount++;
			}
		}
		
		savedTime = float.Parse(timer.text);
    }

	
	/// <summary>
	/// Checking for hit booster
	/// </summary>
	void CheckForTimeBoost ()
	{
		// Each hit booster pays its timeWorth once, frees its position and is destroyed, and
		// savedTime restarts the wait from the current timer.
		TimeBoostCollision[] clocksInUse = gameObject.GetComponentsInChildren<TimeBoostCollision>();
		foreach(TimeBoostCollision clock in clocksInUse)
		{
			if(clock.hasBeenHit)
			{
				AddTime(clock.timeWorth);
				BoosterPositionsInUse[clock.id] = false;
				Destroy(clock.gameObject);
				activeCount--;
				totalCount ++;
				savedTime = float.Parse(timer.text);
			}
		}
	}

	public void SpawnSplat(Vector3 position)
	{
		GameObject splat = Instantiate(fruitSplat, position, Quaternion.identity) as GameObject;
		splat.transform.parent = gameObject.transform;
	}

	public void AddTime(float value)
    {
		timer.text = (float.Parse(timer.text) + value).ToString();
    }

	/// <summary>
	/// Removing time from count
	/// </summary>
    public void removeTime(float value)
    {
		timer.text = (float.Parse(timer.text) - value).ToString();
    }

	/// <summary>
	/// Reset maker used by parent
	/// </summary>
	public void Reset ()
	{
		// Frees every child booster's position and destroys it, and savedTime returns to the 30
		// used in Start.
		TimeBoostCollision[] clocksInUse = gameObject.GetComponentsInChildren<TimeBoostCollision>();
		foreach(TimeBoostCollision clock in clocksInUse)
		{
			BoosterPositionsInUse[clock.id] = false;
			Destroy(clock.gameObject);
		}
		
		totalCount = 0;
		activeCount = 0;
		savedTime = 30F;
	}
}
