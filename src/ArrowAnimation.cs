using UnityEngine;

/// <summary>
/// Moves this object sideways at 60 units per second while the component is enabled.
/// </summary>
public class ArrowAnimation : MonoBehaviour {

public bool Left;
public bool right;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Left== true) 
			{
				transform.Translate (Vector3.left*60f*Time.deltaTime);
			}else{
				transform.Translate (Vector3.right*60*Time.deltaTime);
				
			}
	}
}
