/*
 * Turns a hat to match the rotation of its grandparent transform, flipping or rolling it by fixed
 * angles that depend on isBlueHat. ChangeRotation re-checks only the 120-degree roll.
 */
using UnityEngine;

public class HatNumberFlip : MonoBehaviour
{
	public Transform myParent;
	
	public bool isBlueHat;
	
	// Use this for initialization
	void Start ()
	{
		// Needs at least two ancestors; the grandparent's angles decide the turn.
		myParent = transform.parent;
		myParent = myParent.transform.parent;
		
		float getValueY;
		float getValueZ;
		
		getValueY = myParent.transform.eulerAngles.y;
		
		// Rounding to two decimals lets float noise match the exact tests below, so 179.999
		// becomes 180.
		getValueY = Mathf.Round(getValueY * 100f)/100f;
		
		getValueZ = myParent.transform.eulerAngles.z;
		
		getValueZ = Mathf.Round(getValueZ * 100f)/100f;		
		
		if(getValueY == 180f)
		{
			if(!isBlueHat)
			{
				transform.Rotate(0, 180, 0);
			}
		}
		
		if(getValueY == 0f)
		{
			if(isBlueHat)
			{
				transform.Rotate(0, 180, 0);
			}
		}
		
		if(getValueZ == 90f)
		{
			if(isBlueHat)
			{
				transform.Rotate(0, 0, 90);
			}
		}
		
		if(getValueZ == 270f)
		{
			if(isBlueHat)
			{
				transform.Rotate(0, 0, -90);
			}
		}
	}
	
	//SendMessage from the enemy parent object (to push a change on the Hat)
	public void ChangeRotation()
	{
		myParent = transform.parent;
		myParent = myParent.transform.parent;
		
		float getValueY;
		float getValueZ;
		
		getValueY = myParent.transform.eulerAngles.y;
		
		getValueY = Mathf.Round(getValueY * 100f)/100f;
		
		getValueZ = myParent.transform.eulerAngles.z;
		
		getValueZ = Mathf.Round(getValueZ * 100f)/100f;	
		
		if(getValueZ == 120f)
		{
			if(isBlueHat)
			{
				// Rotate is relative, so each call adds another half turn.
				transform.Rotate(0, 0, 180);
			}
		}
	}
}
