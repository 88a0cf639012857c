using UnityEngine;

public class CameraZoom : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Relays by message to ZoomInToBunny on this object, which has to exist.
	/// </summary>
	public void ZoomIn()
	{
		SendMessage("ZoomInToBunny");
	}
	
	public void ZoomOut()
	{	
		SendMessage("ZoomOutOfBunny");
	}
}
