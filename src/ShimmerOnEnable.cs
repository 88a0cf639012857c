/*
 * Each time the object is enabled, waits initialDelay seconds, then every repeatTime seconds
 * writes the time since level load into the image material's _ExecutionDelay property; this starts
 * only if Awake found an Image.
 */
using UnityEngine;
using System.Collections;

public class ShimmerOnEnable : MonoBehaviour {
	private UnityEngine.UI.Image image;
	public float repeatTime = 5;
	public float initialDelay = 2;
	// Use this for initialization
	void Awake () {
		image = GetComponent<UnityEngine.UI.Image>();
	}

	IEnumerator RepeatShimmer ()
	{
		yield return new WaitForSeconds(initialDelay);
		while(true)
		{
			image.material.SetFloat("_ExecutionDelay",Time.timeSinceLevelLoad);
			yield return new WaitForSeconds(repeatTime);
		}
	}
	void OnEnable(){
		if(image != null){
			StartCoroutine("RepeatShimmer");
		}
	}
}
