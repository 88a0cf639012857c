/*
 * Moves a train across the screen each time the sibling ElectricWireController signals danger.
 * Start measures the train's width from its colliders, and each OnDangerActivate restarts the
 * movement from the recorded starting position.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ElectricWireController))]
public class TrainController : MonoBehaviour {
	public GameObject train;
	private Collider2D[] trainColliders;
	
	private ElectricWireController controller;
	private float trainSize;
	
	private Vector3 initialPosition; 
	
	// Use this for initialization
	void Start () {
		trainColliders = train.GetComponentsInChildren<Collider2D>();
		controller = GetComponent<ElectricWireController>();
		initialPosition = train.transform.position;
		CalculateSize();
	}
	
	IEnumerator TrainMovement()
	{	
		// The train covers its own width per dangerTime and runs for twice that, e.g. width 6 and
		// dangerTime 3 give speed 2 for 6 seconds, 12 units in all.
		float speed = trainSize/controller.dangerTime;
		float animationTime = 0;
		train.transform.position = initialPosition;	
		while(animationTime < (controller.dangerTime*2)){
			// A Y rotation of 180 (to the nearest degree) means the train faces left and moves toward
			// negative X; other angles move it right.
			if(Mathf.Round(train.transform.rotation.eulerAngles.y) == 180)
				train.transform.position -= Vector3.right * speed * Time.deltaTime;
			else 
				train.transform.position += Vector3.right * speed * Time.deltaTime;
			animationTime += Time.deltaTime;
			yield return null;
		}	
	}
	
	void OnDangerActivate()
	{
		StopCoroutine("TrainMovement");
		StartCoroutine("TrainMovement");
	}
	
	void CalculateSize()
	{
		// Width is the span of all colliders' world bounds taken once at Start; later size changes
		// are not picked up.
		float xMin = Mathf.Infinity;
		float xMax = -Mathf.Infinity; 
		foreach(Collider2D c in trainColliders){
			if(c.bounds.min.x < xMin)
				xMin = c.bounds.min.x;
			if(c.bounds.max.x > xMax)
				xMax = c.bounds.max.x;
		}
		trainSize = xMax - xMin;
	}
}
