/*
 * Shows the broken or complete chain text according to the PickupManager found in the scene at
 * each check.
 */
using UnityEngine;

public class ChainPanel : MonoBehaviour {
	public GameObject txtChainBroken;
	public GameObject txtChainComplete;
	public PickupManager myPickupManager;
	
	public void CheckChainStatus()
	{
		myPickupManager = FindObjectOfType(typeof(PickupManager)) as PickupManager;
		
		if(myPickupManager.isChainBroken)
		{
			ChainBroken();
		}
		else
		{
			// When the chain is neither broken nor chained, both texts keep their current state.
			if(myPickupManager.isPUChained)
			{
				ChainComplete();
			}
		}
		
	}
	
	void ChainBroken()
	{
		txtChainComplete.SetActive(false);
		txtChainBroken.SetActive(true);
	}
	
	void ChainComplete()
	{
		txtChainComplete.SetActive(true);
		txtChainBroken.SetActive(false);
	}
}
