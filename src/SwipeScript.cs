/*
 * Turns touches into a swipe flag on TicketDetector_TS while the game is active. A touch counts as
 * a swipe when it ends less than 0.5 s after it began and has moved more than 50 pixels.
 */
using UnityEngine;

///////////////////////////////////////////
/* Mini Game - Ticket Slash SwipeScript  */
///////////////////////////////////////////
/* This script manages detection if it has been swiped
 */ 
public class SwipeScript : MonoBehaviour {
	
	Vector2 fingerStartPos = Vector2.zero;
	float fingerStartTime;
	
	/// <summary>
	/// The distance is in screen pixels and the time in seconds.
	/// </summary>
	float minSwipeDist = 50.0f;
	float maxSwipeTime = 0.50f;
	
	bool isSwipe;
	public TicketDetector_TS myTicketDetector;
	public GameManager_TS myGameManager;

	
	void Start () 
	{
		// Only the detector is looked up here; myGameManager must be assigned in the Inspector, or
		// Update fails.
		myTicketDetector = FindObjectOfType(typeof(TicketDetector_TS)) as TicketDetector_TS;
	}
	
	void Update() {
		
		if(myGameManager.isGameActive == true){
			if (Input.touchCount > 0) {
				
				foreach (Touch touch in Input.touches)
				{
					switch (touch.phase) {
						
					// Each new touch resets the start point and the start time and makes the touch
					// a swipe candidate again.
					case TouchPhase.Began:
						// should be reset
						isSwipe = true;
						fingerStartTime = Time.time;
						fingerStartPos = touch.position;
						break;
						
					case TouchPhase.Canceled:
						// reject swipe
						isSwipe = false;
						break;
						
					case TouchPhase.Ended:
						
						float swipeTime = Time.time - fingerStartTime;
						float swipeDistance = (touch.position - fingerStartPos).magnitude;
					

						// For example, a touch from (100,200) to (180,230) in 0.3 s moves about 85
						// pixels, so it is accepted.
						if (isSwipe && swipeTime < maxSwipeTime && swipeDistance > minSwipeDist )
						{
							Vector2 tempDistance = touch.position - fingerStartPos;
							Vector2 direction = Vector2.zero;
							
							// Picks the dominant axis, and equal movement counts as vertical. All
							// four directions set the same flag, so direction does not matter.
							if(Mathf.Abs(tempDistance.x) > Mathf.Abs(tempDistance.y)){
								direction = Vector2.right * Mathf.Sign(tempDistance.x);
							}
							
							else{
								direction = Vector2.up * Mathf.Sign(tempDistance.y);
							}
							
							if(direction.x != 0){
								if(direction.x > 0){
									print("Touched");
									
									myTicketDetector.isSwiped = true;
									
								}
								else{
									print("Touched");
									
									myTicketDetector.isSwiped = true;
									
								}
								
							}
							
							if(direction.y != 0) {
								if(direction.y > 0){
									print("Touched");
									
									myTicketDetector.isSwiped = true;
									
								}
								else {
									print("Touched");
									
									myTicketDetector.isSwiped = true;
								}
							}
						}
						break;
					}
				}
			}
		}
		
	}
	
}
