using UnityEngine;

public class Sensor : MonoBehaviour {
	
	/*
	 Important:
	 Add these lines on scripts you want it to run when the sensor activates.
	 public void OnSensorActivate(){
		//Execute Code if activated;
	 }
	public void OnSensorDeactivate(){
		//Execute Code if deactivated;
	 }
	*/
	
	public bool exitSensor = false; //used if the sensor is inside a crate/special cases
	
	public bool justActivated = false;
	public bool activated = false;
	
	public LayerMask sensorLayerMask; 
	
	RaycastHit2D sensorInfo;
	
	/// <summary>
	/// About 50 ms of continuous detection is needed before activating, so flicker across a single
	/// frame is ignored.
	/// </summary>
	private static int defaultTimeToActivation = 50;
	
	private int timeToActivation = defaultTimeToActivation;
	
	public Collider2D hittingObject;
	
	//these variables use local coordinates to specify where the sensor will move before it stops.
	public Vector2 start;
	public Vector2 direction;
	
	private Vector2 worldStart; 
	private Vector2 worldDestination;
	private Vector2 worldDir;
	
	public PlatformerBunnyMovement myParentMovement;
	
	public float sphereGizmoRadius;
	
	// Use this for initialization
	void Start () {
		// Expects a parent object; throws if the sensor sits at the root.
		myParentMovement = this.transform.parent.gameObject.GetComponent<PlatformerBunnyMovement>();
		Reset ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		worldStart = this.transform.localToWorldMatrix.MultiplyPoint (start);
		worldDestination = this.transform.localToWorldMatrix.MultiplyPoint (start+direction);
		worldDir = worldDestination - worldStart;
		
		// The ray runs from start to start+direction in world space, so its length follows the
		// object's scale.
		sensorInfo = Physics2D.Raycast(worldStart, worldDir.normalized, worldDir.magnitude, sensorLayerMask.value);

		//Sensor is a green line
		Debug.DrawRay(this.transform.position, Vector3.forward, Color.green);
		
		hittingObject = sensorInfo.collider;
		
		if(sensorInfo.collider == null)	
		{
			// An exit sensor inverts the logic: it activates when the ray hits nothing.
			if (exitSensor){
				Activate ();
			}
			else {
				Deactivate();
			}
		} 
		else {

			if (exitSensor)
				Deactivate();
			else {
				Activate();

			}
		}
		
		
		
	} //End of Update
	
	public void Reset ()
	{
		justActivated = false;
		activated = false;
	}

	public void Activate ()
	{
		if(timeToActivation > 0){
			// Counts down in whole milliseconds truncated each frame; at 60 fps each frame removes
			// 16, so activation takes 4 frames.
			timeToActivation -= (int)(Time.deltaTime*1000); //milliseconds
		} else {
			// justActivated is true only on the first activated frame and false on every later
			// one.
			if(!activated){
				justActivated = true;
				this.SendMessage("OnSensorActivate", SendMessageOptions.DontRequireReceiver);
			} else justActivated = false;
			activated = true;
		}
	}

	public void Deactivate ()
	{
		if(activated){
			justActivated = false;
			activated = false;
			// The countdown resets only on a real deactivation, so a brief miss before activation
			// does not restart the delay.
			timeToActivation = defaultTimeToActivation;
			this.SendMessage("OnSensorDeactivate", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnDrawGizmos()
	{
		if(activated)
			Gizmos.color = Color.red;
		else
			Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(this.transform.position, sphereGizmoRadius);
	}
}
