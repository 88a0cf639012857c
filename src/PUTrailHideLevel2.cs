/*
 * Destroys this object two seconds after it starts, but only when the loaded level's build index
 * is 2.
 */
using UnityEngine;
using System.Collections;

public class PUTrailHideLevel2 : MonoBehaviour 
{
	private int currentLevelIndex;

	// Use this for initialization
	void Start () 
	{
		currentLevelIndex = Application.loadedLevel;

		if(currentLevelIndex == 2)
		{
			StartCoroutine(HideTrailAfterTime());
		}
	}

	IEnumerator HideTrailAfterTime()
	{
		yield return new WaitForSeconds(2.0f);
		Destroy(this.gameObject);
	}
}
