/*
 * Writes the application's version string into the assigned Text on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetVersionNumber : MonoBehaviour
{
	public Text myVersionNumber;
	
	// Use this for initialization
	void Start () 
	{
		myVersionNumber.text = Application.version;
	}
}
