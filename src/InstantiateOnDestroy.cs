/*
 * When the OnDie message arrives, spawns a copy of objectTemplate at this object's position and
 * rotation.
 */
using UnityEngine;

public class InstantiateOnDestroy : MonoBehaviour {
	public Transform objectTemplate;
	
	void OnDie ()
	{
		Instantiate(objectTemplate,transform.position, transform.rotation);
	}
}
