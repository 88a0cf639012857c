/*
 * Scores a slash while a Key-tagged collider stays in this trigger and a swipe has been flagged.
 * If the ringmaster is watching, the game ends through CheckWinOrLose. Otherwise the ticket is
 * counted, detached and animated, and the ticket row shifts right.
 */
using UnityEngine;

///////////////////////////////////////////
/* Mini Game - Ticket Slash TicketDetect */
///////////////////////////////////////////
/* This script manages detection if it has been slashed
 */ 

public class TicketDetector_TS : MonoBehaviour
{
// Variables
	public GameManager_TS myGameManager;
	public RingMaster_TS myRingMaster;
	
	public GameObject myTicketParent;
	public GameObject myTicketGroup;
	
	public int ticketSlashedCounter;
	public GameObject currentTicketGroup;
	
// Loss condition
	public bool isSwiped;
	
	public UIManager_PauseMenu myUIManagerPauseMenu;


//======== MECHANICS! ========//
	
	void Start()
	{
		myUIManagerPauseMenu = FindObjectOfType(typeof(UIManager_PauseMenu)) as UIManager_PauseMenu;

		myGameManager = FindObjectOfType(typeof(GameManager_TS)) as GameManager_TS;
		myRingMaster = FindObjectOfType(typeof(RingMaster_TS)) as RingMaster_TS;
	}
	
	void OnTriggerStay2D(Collider2D other)
	{
		// No slash is judged while the game is inactive or the pause menu is paused.
		if(myGameManager.isGameActive == true && myUIManagerPauseMenu.isGamePaused == false){

			if(other.CompareTag("Key") && isSwiped == true)
			{
			
				if(myRingMaster.isRMWatching == true)
				{
					myGameManager.CheckWinOrLose();
				}
			
				if(myRingMaster.isRMWatching == false)
				{
					ticketSlashedCounter += 1;
					myGameManager.TicketSlashed();
					// Detaching the ticket first keeps it in place when the parent is moved on the
					// next line.
					other.transform.parent = null;
					other.GetComponent<Animation>().Play("anim_TicketSlashed_01");
					// Moves the row 15 units to the right and fixes y at -9.
					myTicketParent.transform.position = new Vector3(myTicketParent.transform.position.x + 15, -9.0f, 0.0f);
					// Clearing the flag makes one swipe score only one ticket.
					isSwiped = false;
				
					// After every fourth slash, a new group spawns at x = -15 under the moved
					// parent and the counter restarts. By then the parent has moved 60 units.
					if(ticketSlashedCounter == 4)
					{
						currentTicketGroup = Instantiate(myTicketGroup, new Vector3(-15.0f, -9.0f, 0.0f), Quaternion.identity) as GameObject;
						currentTicketGroup.transform.parent = myTicketParent.transform;
						ticketSlashedCounter = 0;
					}
				
					// Play SFX here
					GetComponent<AudioSource>().Play();
				}
			}
		}
	}
	
}
