using UnityEngine;

public class SpawnTouchTrigger : MonoBehaviour
{
	private Collider col;		// the collider that touches are tested against
	
	private Touch tempTouch;	// used for processing touches
	
	// Use this for initialization
	void Start()
	{
		bool addedCollider = false;
		
		col = GetComponent<Collider>();

		// expect multitouch
		if (!Input.multiTouchEnabled && !addedCollider)
		{
			// add in the click spawner, for browser testing
			gameObject.AddComponent<SpawnerClickTrigger>();
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// Do nothing if the game is paused
		if (GameState.Instance.isPaused)
		{
			return;
		}

		// make sure the collider is active
		if (!col.enabled)
		{
			return;
		}

		// Look through the available touches
        for (int i = 0; i < Input.touchCount; ++i)
		{
			// Get information about the touch
			tempTouch = Input.GetTouch(i);

			// If the touch is in its began phase...
			if (tempTouch.phase == TouchPhase.Began)
			{
				// ... and if the touch hit this object
				if (!FingerTouch.locked.ContainsKey(tempTouch.fingerId) || !FingerTouch.locked[tempTouch.fingerId])
				{
				RaycastHit hit;
				// Only the touch's first frame is tested, so a held finger spawns once instead of
				// every frame.
				if (
				col.Raycast(
				Camera.main.ScreenPointToRay(tempTouch.position),
				out hit,
				Mathf.Infinity
				))
				{
					// ... then spawn an object
					SendMessage("Spawn");
				}
			}
			}
		}
	}
}
