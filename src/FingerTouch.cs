using UnityEngine;
using System.Collections.Generic;

public class FingerTouch : MonoBehaviour
{
	//Fix for dragable object when switching levels
	void OnLevelWasLoaded(int level)
	{
		// Finger locks are static and outlive a scene, so they are cleared on every level load to
		// keep no finger stuck.
		locked.Clear();
	}
	
	/// <summary>
	/// Shared by all FingerTouch objects so one finger drags only one block at a time.
	/// </summary>
	public static Dictionary<int,bool> locked = new Dictionary<int, bool>();
	public static int FINGER_NOTOUCH = -999;
	
	private Vector2 lastPosition;
	private bool dragging = false;
	private Bounds bounds;
	private Draggable draggable;
	/// <summary>
	/// Makes the touch area larger than the drawn bounds; the default makes it twice as tall, same
	/// width.
	/// </summary>
	public Vector2 scale = new Vector3(1,2,0);
	
	private int fingerId;
	
	void Start () 
	{
		// Always false, so MouseToTouch is added whenever multi-touch is off.
		bool mobile = false;
		
		if(!Input.multiTouchEnabled && !mobile)
		{
			gameObject.AddComponent<MouseToTouch>();
		}
		// Bounds are read again for each touch, since the block moves.
		bounds = GetComponent<Renderer>().bounds;
		draggable = GetComponent<Draggable>();
	}
	
	void Update() 
	{
		//begin first if not dragging
		if (!dragging) 
		{
			int startingTouch = findStartingTouch ();
			
			if (startingTouch >= 0) 
			{
				Touch t = Input.GetTouch (startingTouch);
				dragging = true;
				fingerId = t.fingerId;
				locked [fingerId] = true;
				draggable.OnStartTouch (t.position);
			}
		}
		
		//if dragging make if continue already allowed
		if (dragging) 
		{
			// Touches are matched by fingerId, not index, because a touch's index can change
			// between frames.
			int currentTouch = findCurrentTouch ();
			
			//if finger still on the screen...
			if (currentTouch >= 0)
			{
				//apply our finger touch on this
				Touch t = Input.GetTouch (currentTouch);
				
				//set last position to this updated finger touch
				lastPosition = t.position;
				
				//OnDragTouch when finger is still on the screen...
				draggable.OnDragTouch (lastPosition);
			} 
			else 
			{
				//OnStopTouch when finger is off the screen or finger touch ends...
				draggable.OnStopTouch (lastPosition);
				
				//dragging should be false when stopped or off the screen...
				dragging = false;
				
				//locked also should be false when interacting with this object has ended...
				locked [fingerId] = false;
				
				//notouch should be reset after finishing execution...
				fingerId = FINGER_NOTOUCH;
			}
		}
	}
	
	private bool touchInsideBounds (Touch t) 
	{
		Vector3 offset = new Vector3();
		// Bounds are read again here because the block moves while dragged.
		bounds = GetComponent<Renderer>().bounds;
		Vector3 worldTouch = Camera.main.ScreenToWorldPoint (t.position);
		offset.x = Mathf.Abs (worldTouch.x - bounds.center.x);
		offset.y = Mathf.Abs (worldTouch.y - bounds.center.y);
		
		if (offset.x < bounds.extents.x * scale.x) 
		{
			if (offset.y < bounds.extents.y * scale.y) 
			{
				return true;
			}
		}
		
		return false;
	}
	
	private int findCurrentTouch ()
	{
	
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch (i);
			
			if (t.fingerId == fingerId)
			{
				return i;
			}
		}
		return -1; //none was found
	}
	
	//Start Touch Interaction
	private int findStartingTouch ()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch (i);
			
			// Fingers already dragging another block are skipped.
			if (locked.ContainsKey (t.fingerId) && locked [t.fingerId])
			{
				continue;
			}
			
			// A drag starts only on the frame the finger first touches down inside the enlarged
			// bounds.
			if (touchInsideBounds (t) && t.phase == TouchPhase.Began)
			{
				return i;
			}
		}
		return -1; //none was found
	}
}
