/*
 * Moves a 2D rigidbody along one axis to follow a drag, keeping it between limits found by
 * raycasts. An input component calls OnStartTouch, then OnDragTouch on each move, then
 * OnStopTouch, each time with a screen position. These turn the finger's world-space offset from
 * its first touch into targetPosition and rebuild the limits. While a drag is active, Update
 * clamps that target between the left/right or top/bottom limits, allowing for the collider's half
 * size and any offset, and then moves the body there. The limits come from rays cast outward from
 * the collider's edges against obstacleLayerMask; a collider on playerLayerMask in the way pulls
 * them in further.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody2D))]
public class Draggable : MonoBehaviour 
{
	
	/// <summary>
	/// Picks the one axis the object moves along; the drag delta's other coordinate is multiplied
	/// by 0.
	/// </summary>
	public enum MovementDirection 
	{	
		HORIZONTAL, 
		VERTICAL
	}
	
	public MovementDirection movementDirection;
	public LayerMask obstacleLayerMask;
	public LayerMask playerLayerMask;
	
	/// <summary>
	/// Object position when the touch began; the drag target is this plus the finger's world-space
	/// delta.
	/// </summary>
	private Vector3 referencePosition;
	/// <summary>
	/// World point under the finger when the touch began.
	/// </summary>
	private Vector3 initialTouchPosition;
	/// <summary>
	/// Position that Update clamps and moves toward while beingDragged is true.
	/// </summary>
	private Vector3 targetPosition;
	
	/// <summary>
	/// Each has-flag turns true only once a ray finds an obstacle on that side. The matching limit
	/// is the nearest obstacle edge, and the offset is extra clearance taken from a blocking
	/// collider's size.
	/// </summary>
	private bool hasLeftLimit = false;
	private float leftLimit;
	private float leftLimitOffset;
	private bool hasRightLimit = false;
	private float rightLimit;
	private float rightLimitOffset;
	private bool hasTopLimit = false;
	private float topLimit;
	private float topLimitOffset;
	private bool hasBottomLimit = false;
	private float bottomLimit;
	private float bottomLimitOffset;
	private bool beingDragged = false;
	
	/// <summary>
	/// Gap added beyond a blocking collider's size whenever a limit or offset is pulled in.
	/// </summary>
	public float boundsOffsetMargin = 0.1f;
	/// <summary>
	/// Horizontal rays are cast at horizontalRaySections - 1 heights on each side.
	/// </summary>
	public int horizontalRaySections = 5;
	/// <summary>
	/// Vertical rays are cast at verticalRaySections + 1 positions above and below.
	/// </summary>
	public int verticalRaySections = 5;
	
	/// <summary>
	/// 1 on the movement axis and 0 on the other, set by buildLimits, so a drag never moves the
	/// object off its axis.
	/// </summary>
	private int horizontalMultiplier;
	private int verticalMultiplier;

	
	/// <summary>
	/// Sets the limits and multipliers before any touch arrives, because OnDragTouch reads the
	/// multipliers before it rebuilds the limits.
	/// </summary>
	void Start() {
		buildLimits();
	}
	
	void Update()
	{
		
		if (beingDragged)
		{
			
			// Starts from the unclamped target and pulls each coordinate back inside any limit
			// that exists. Example: leftLimit 2, offset 0, half width 0.5 and target.x 2.3 give
			// 1.8 < 2, so x becomes 2.5 and the left edge rests on the limit.
			float x = targetPosition.x;
			float y = targetPosition.y;
			
			if (hasLeftLimit) 
			{
				if (targetPosition.x - GetComponent<Collider2D>().bounds.extents.x < leftLimit + leftLimitOffset)
				{
					x = leftLimit + GetComponent<Collider2D>().bounds.extents.x + leftLimitOffset;
				}
			}
			
			if (hasRightLimit) 
			{
				if (targetPosition.x + GetComponent<Collider2D>().bounds.extents.x > rightLimit - rightLimitOffset)
				{
					x = rightLimit - GetComponent<Collider2D>().bounds.extents.x - rightLimitOffset;
				}
			}
			
			if (hasTopLimit)
			{
				if (targetPosition.y + GetComponent<Collider2D>().bounds.extents.y > topLimit - topLimitOffset)
				{
					y = topLimit - GetComponent<Collider2D>().bounds.extents.y - topLimitOffset;
				}
			}
			
			if (hasBottomLimit)
			{
				if (targetPosition.y - GetComponent<Collider2D>().bounds.extents.y < bottomLimit + bottomLimitOffset)
				{
					y = bottomLimit + GetComponent<Collider2D>().bounds.extents.y + bottomLimitOffset;
				}
			}
			
			// Runs on every Update while dragging, even when no limit changed x or y.
			GetComponent<Rigidbody2D>().MovePosition(new Vector2(x,y));
		}
		
	}
	
	public void OnStartTouch(Vector3 touchPosition)
	{
		// Taken once per drag; later deltas are measured from these two points, not from the
		// previous frame.
		referencePosition = transform.position;
		initialTouchPosition = Camera.main.ScreenToWorldPoint (touchPosition);
		beingDragged = true;
		// Computes targetPosition right away, so the first Update after the touch has a current
		// target.
		OnDragTouch(touchPosition);
		// DontRequireReceiver lets the message go out even when no component here has a StartDrag
		// method.
		SendMessage("StartDrag",SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnDragTouch(Vector3 touchPosition)
	{
		// z of the delta is not multiplied, but Update reads only x and y.
		Vector3 delta = Camera.main.ScreenToWorldPoint(touchPosition) - initialTouchPosition;
		
		delta.x *= horizontalMultiplier; 
		delta.y *= verticalMultiplier; 
		
		// Limits are rebuilt on every move, so obstacles that moved since the last call are taken
		// into account.
		buildLimits();
		
		// Example: reference (0,0) and a finger delta of (1.5,0.8) on a HORIZONTAL object give
		// target (1.5,0).
		targetPosition = referencePosition + delta;
	}
	
	public void OnStopTouch(Vector3 touchPosition)
	{
		OnDragTouch(touchPosition);
		// Clearing the flag after the last OnDragTouch stops Update from moving the body from the
		// next frame on.
		beingDragged = false;
		SendMessage("EndDrag",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Box-casts from the object's position along direction against playerLayerMask and returns the
	/// first collider hit, or null.
	/// </summary>
	private Collider2D checkForObstacle(Vector2 direction) 
	{
		Bounds playerBounds = GetComponent<Collider2D>().bounds;
		
		Vector2 res = new Vector2(Screen.width, Screen.height);
		
		Bounds bounds = new Bounds();
		
		bounds.min = new Vector2(leftLimit, bottomLimit);
		bounds.max = new Vector2(rightLimit, topLimit);
		
		// The default range is the screen size projected onto the direction; a 1920 x 1080 screen
		// and direction (-1,0) give 1920.
		float distance = Vector2.Scale(res, direction.normalized).magnitude;
		
		Vector2 origin = transform.position;
		// Box is the collider's full width and half its height.
		Vector2 size = Vector3.Scale(playerBounds.size, new Vector2(1, 0.5f));
		
		// When a limit exists on the side being cast toward, the cast reaches only from the
		// object's centre to that limit.
		if (direction.x > 0) 
		{
			if (hasRightLimit) 
			{
				distance = rightLimit - origin.x;
			}
		}
		else if (direction.x < 0) 
		{
			if (hasLeftLimit) 
			{
				distance = origin.x - leftLimit;
			}
		}
		
		if (direction.y > 0) 
		{
			if (hasTopLimit) 
			{
				distance = topLimit - origin.y;
			}
		}
		else if (direction.y < 0) 
		{
			if (hasBottomLimit) 
			{
				distance = origin.y - bottomLimit;
			}
		}
		
		RaycastHit2D hit2D = Physics2D.BoxCast(origin, size, 0, direction, distance, (int) playerLayerMask);
		
		return hit2D.collider;
	}
	
	/// <summary>
	/// Turns each blocking collider from checkForObstacle into a limit offset equal to its size on
	/// the axis plus boundsOffsetMargin, or 0 when nothing is hit. Only the pair on the movement
	/// axis is updated.
	/// </summary>
	private void checkForObstacles() 
	{
		
		Collider2D obstacle;
		
		if (movementDirection == MovementDirection.HORIZONTAL) 
		{
			
			obstacle = checkForObstacle(new Vector2(-1f, 0f));
			
			if (obstacle != null) 
			{
				leftLimitOffset = (obstacle.bounds.size.x + boundsOffsetMargin);
			}
			else
			{
				leftLimitOffset = 0;
			}
			
			obstacle = checkForObstacle(new Vector2(1f, 0f));
			
			if (obstacle != null) 
			{
				rightLimitOffset = (obstacle.bounds.size.x + boundsOffsetMargin);
			} 
			else 
			{
				rightLimitOffset = 0;
			}
		}
		else 
		{
			obstacle = checkForObstacle(new Vector2(0f, 1f));
			
			if (obstacle != null) 
			{
				topLimitOffset = (obstacle.bounds.size.y + boundsOffsetMargin);
			} 
			else 
			{
				topLimitOffset = 0;
			}
			
			obstacle = checkForObstacle(new Vector2(0f, -1f));
			
			if (obstacle != null) 
			{
				bottomLimitOffset = (obstacle.bounds.size.y + boundsOffsetMargin);
			} 
			else 
			{
				bottomLimitOffset = 0;
			}
		}
	}
	
	private void buildLimits()
	{
		
		// All flags are cleared first, so a limit from an obstacle that is no longer hit is not
		// carried over.
		hasTopLimit = hasBottomLimit = hasLeftLimit = hasRightLimit = false;
		
		if (movementDirection == MovementDirection.HORIZONTAL) 
		{
			horizontalMultiplier = 1;
			verticalMultiplier = 0;
			checkHorizontalLimits();
		} 
		else 
		{
			horizontalMultiplier = 0;
			verticalMultiplier = 1;
			checkVerticalLimits();
		}
		
	}
	
	/// <summary>
	/// Rays start at the collider's top and step down by size.y / horizontalRaySections. Because i
	/// runs from 1 to sections - 1, the top and bottom edges are skipped; 5 sections give 4 rays
	/// per side, at 1/5 to 4/5 of the height.
	/// </summary>
	void checkHorizontalLimits() 
	{
		
		Bounds bounds = GetComponent<Collider2D>().bounds;
		float verticalOffset = bounds.size.y / horizontalRaySections;
		// The rays start 0.1 outside the collider on both sides; the gizmos draw the same points.
		Vector2 startPointLeft = new Vector2 (bounds.min.x - 0.1f, bounds.max.y);
		Vector2 startPointRight = new Vector2 (bounds.max.x + 0.1f, bounds.max.y);
		
		for (int i = 1; i < horizontalRaySections; i++)
		{
			checkLeft (startPointLeft - (new Vector2 (0, verticalOffset * i)));
			checkRight (startPointRight - (new Vector2 (0, verticalOffset * i)));
		}
	}
	
	/// <summary>
	/// Sets leftLimit to the right edge of the nearest obstacle on the left across all rays; the
	/// largest value is the closest, so it wins.
	/// </summary>
	void checkLeft(Vector2 startPoint) 
	{
		RaycastHit2D ray;
		
		ray = Physics2D.Raycast (startPoint, -Vector2.right, Mathf.Infinity, obstacleLayerMask.value);
		
		if (ray.collider != null) 
		{
			float limit = ray.collider.bounds.max.x;
			
			ray = Physics2D.Raycast (startPoint, -Vector2.right, Mathf.Infinity, playerLayerMask.value);
			
			if (ray.collider != null) 
			{
				// A player-layer collider whose right edge lies past the obstacle's sits between
				// them, so the limit moves right by that collider's width plus the margin.
				// Example: obstacle edge 1, collider width 1 and margin 0.1 give 2.1.
				if (ray.collider.bounds.max.x > limit)
				{
					limit += ray.collider.bounds.size.x + boundsOffsetMargin;
				}
			}
			
			if (!hasLeftLimit) 
			{
				leftLimit = limit;
				hasLeftLimit = true;
			} 
			else if (limit > leftLimit) 
			{
				leftLimit = limit;
			}
		}
	}
	
	/// <summary>
	/// Mirrors checkLeft: the limit is the nearest obstacle's left edge, pulled left past a
	/// player-layer collider, and the smallest value over all rays is kept.
	/// </summary>
	void checkRight(Vector2 startPoint)
	{
		RaycastHit2D ray;
		
		ray = Physics2D.Raycast (startPoint, Vector2.right, Mathf.Infinity, obstacleLayerMask.value);
		
		if (ray.collider != null)
		{
			float limit = ray.collider.bounds.min.x;
			
			ray = Physics2D.Raycast (startPoint, Vector2.right, Mathf.Infinity, playerLayerMask.value);
			
			if (ray.collider != null) 
			{
				if (ray.collider.bounds.min.x < limit) 
				{
					limit -= ray.collider.bounds.size.x + boundsOffsetMargin;
				}
			}
			
			if (!hasRightLimit) 
			{
				rightLimit = limit;
				hasRightLimit = true;
			} 
			else if (limit < rightLimit) 
			{
				rightLimit = limit;
			}
		}
	}
	
	void checkVerticalLimits() 
	{
		Bounds bounds = GetComponent<Collider2D>().bounds;
		float horizontalOffset = bounds.size.x / verticalRaySections;
		Vector2 startPointUp = new Vector2 (bounds.min.x, bounds.max.y + 0.1f);
		Vector2 startPointDown = new Vector2 (bounds.min.x, bounds.min.y - 0.1f);
		
		// i runs from 0 to verticalRaySections inclusive, so the rays reach both side edges; 5
		// sections on a width of 1 give 6 rays, at 0, 0.2, ..., 1 from the left edge.
		for (int i = 0; i <= verticalRaySections; i++)
		{
			checkUp (startPointUp + (new Vector2 (horizontalOffset * i, 0)));
			checkDown (startPointDown + (new Vector2 (horizontalOffset * i, 0)));
		}
	}
	
	/// <summary>
	/// The top limit is the bottom edge of the nearest obstacle above, lowered by a player-layer
	/// collider's height plus the margin when that collider sits between; the smallest value over
	/// all rays is kept.
	/// </summary>
	void checkUp(Vector2 startPoint) 
	{
		RaycastHit2D ray;
		
		ray = Physics2D.Raycast (startPoint, Vector2.up, Mathf.Infinity, obstacleLayerMask.value);
		
		if (ray.collider != null) {
			
			float limit = ray.collider.bounds.min.y;
			
			ray = Physics2D.Raycast (startPoint, Vector2.up, Mathf.Infinity, playerLayerMask.value);
			
			if (ray.collider != null) {
				if (ray.collider.bounds.min.y < limit) 
				{
					limit -= ray.collider.bounds.size.y + boundsOffsetMargin;
				}
			}
			
			if (!hasTopLimit) 
			{
				topLimit = limit;
				hasTopLimit = true;
			} 
			else if (limit < topLimit) 
			{
				topLimit = limit;
			}
		}
	}
	
	/// <summary>
	/// Draws the ray start points and directions in the Scene view; the sideways rays here are
	/// spaced by size.y / verticalRaySections.
	/// </summary>
	void OnDrawGizmos() 
	{
		Gizmos.color = Color.yellow;
		Bounds bounds = GetComponent<Collider2D>().bounds;
		
		float horizontalOffset = bounds.size.x / verticalRaySections;
		Vector2 startPointUp = new Vector2 (bounds.min.x, bounds.max.y + 0.1f);
		Vector2 startPointDown = new Vector2 (bounds.min.x, bounds.min.y - 0.1f);
		
		for (int i = 0; i <= verticalRaySections; i++) 
		{
			Gizmos.DrawRay (new Ray (startPointUp + (new Vector2 (horizontalOffset * i, 0)), Vector2.up * 2));
			Gizmos.DrawRay (new Ray (startPointDown + (new Vector2 (horizontalOffset * i, 0)), -Vector2.up * 2));
		}
		
		float verticalOffset = bounds.size.y / verticalRaySections;
		Vector2 startPointLeft = new Vector2 (bounds.min.x - 0.1f, bounds.max.y);
		Vector2 startPointRight = new Vector2 (bounds.max.x + 0.1f, bounds.max.y);
		
		for (int i = 1; i < horizontalRaySections; i++)
		{
			Gizmos.DrawRay ((startPointLeft - (new Vector2 (0, verticalOffset * i))), -Vector2.right);
			Gizmos.DrawRay ((startPointRight - (new Vector2 (0, verticalOffset * i))), Vector2.right);
		}
	}
	
	/// <summary>
	/// The bottom limit is the top edge of the nearest obstacle below, raised past a player-layer
	/// collider between them; the largest value over all rays is kept.
	/// </summary>
	void checkDown(Vector2 startPoint) 
	{
		RaycastHit2D ray;
		
		ray = Physics2D.Raycast (startPoint, -Vector2.up, Mathf.Infinity, obstacleLayerMask.value);
		
		if (ray.collider != null) 
		{
			float limit = ray.collider.bounds.max.y;
			
			ray = Physics2D.Raycast (startPoint, -Vector2.up, Mathf.Infinity, playerLayerMask.value);
			
			if (ray.collider != null) 
			{
				if (ray.collider.bounds.max.y > limit) 
				{
					limit += ray.collider.bounds.size.y + boundsOffsetMargin;
				}
			}
			
			if (!hasBottomLimit) 
			{
				bottomLimit = limit;
				hasBottomLimit = true;
			} 
			else if (limit > bottomLimit)
			{
				bottomLimit = limit;
			}
		}
	}
}
