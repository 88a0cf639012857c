/*
 * Shows only as many pickup containers as the target sequence is long, and lights or dims the link
 * drawn before each container as pickups are caught.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChainController : MonoBehaviour {
	public GameObject[] containers;
	public GameObject[] links;
	
	// Use this for initialization
	void Start () {
		// The link before container i is links[i-1], so hiding a container hides that link too: a
		// sequence of 3 with 5 containers hides containers 3 and 4 and links 2 and 3.
		for(int i = (PickupManager.Instance.targetSequence.Length); i < containers.Length; i++) {
			if(containers[i] != null) {
				containers[i].SetActive(false);
			}
			
			if(i>0 && links[i-1] != null) {
				links[i-1].SetActive(false);
			}
		}
	}
	
	//Adds an indicator (a sprite representing the pickup) to a container
	public void AddIndicator(GameObject indicator, int position) {
		containers[position].SendMessage("PlaceChild", indicator, SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnPickupCaught(int position, bool linked) {
		if(position == 0) {
			return;
		}
		
		int linkIndex = position-1;
		
		if(linked) {
			links[linkIndex].GetComponent<OnOffImage>().TurnOn();
			links[linkIndex].GetComponent<OnOffImage>().Show();
		}
		else {
			links[linkIndex].GetComponent<OnOffImage>().TurnOff();
		}
	}
}
