using UnityEngine;

///////////////////////////////////////////
/* Mini Game - Ticket Slash Ticket #1    */
///////////////////////////////////////////
/* This script manages a ticket's self destruction.
 */ 

public class Ticket_TS : MonoBehaviour
{
// Variables
	public GameManager_TS myGameManager;
	public RingMaster_TS myRingMaster;
	public GameObject myTicketParent;
	
	public bool isDestroyed;
	
//======== MECHANICS! ========//
	
	void Start()
	{
		myGameManager = FindObjectOfType(typeof(GameManager_TS)) as GameManager_TS;
		myRingMaster = FindObjectOfType(typeof(RingMaster_TS)) as RingMaster_TS;
	}
	
	void Update()
	{
		// Destruction is deferred to the next Update after isDestroyed is set.
		if(isDestroyed == true){
			Destroy(this.gameObject);
		}
	}
	
	public void SelfDestory()
	{
		isDestroyed = true;
	}
}
