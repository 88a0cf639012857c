/*
 * Deactivates its own GameObject when HideThisOject is called.
 */
using UnityEngine;

public class HideObject : MonoBehaviour
{
	public void HideThisOject ()
	{
		gameObject.SetActive(false);
	}
}
