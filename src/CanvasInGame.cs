/*
 * Sets its Canvas's camera to the main camera on start, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CanvasInGame : MonoBehaviour 
{

	public Canvas myCanvas;
    
    void Start()
	{	
		myCanvas = GetComponent<Canvas>();
		myCanvas.worldCamera = Camera.main;
	}
}
