using UnityEngine;

public class SubtractWallOnDestroy : MonoBehaviour {
	
	/// <summary>
	/// Set through the RegisterWallCounter message; stays null if that message never arrives, and
	/// then destruction reports nothing.
	/// </summary>
	private ClickSpawner wallCounter;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void RegisterWallCounter(ClickSpawner t)
	{
		wallCounter = t;
	}
	void OnDestroy()
	{
		// Unity's overloaded null check is also false for a counter that was already destroyed, so
		// scene teardown does not send to a dead object.
		if (wallCounter != null)
		{
			wallCounter.SendMessage("OnWallDisappear", SendMessageOptions.DontRequireReceiver);
		}	
	}
}
