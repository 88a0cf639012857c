using UnityEngine;

/// <summary>
/// Fall controller. Makes the character enter in the falling animation when falling
/// </summary>
public class FallController : MonoBehaviour 
{
	private Vector3 jumpPoint;
	private Vector3 startPoint;         //confirms if there was a fall

	public bool isFalling = false;		//Is falling these bunnies?
	private Animator anim;				//Component animator
	private Rigidbody2D rigidbody2D;	//Gets the status of rigidbody
	public Animator targetAnimator;		//animator that will receive the trigger (stars and hits)
	public string trigger;

    public CameraFollow _followCamera;

    /// <summary>
    /// Speeds are in world units per second, and downward is negative.
    /// </summary>
    public float fallThreshold = -2.5f;
    public float cameraFollowThreshold = -25f;
    private float fallShakeThreshold = 10f;

	public bool  isFIrstTime = true;
	public bool  triggerOnStart = true;
	public bool  triggerOnEnd = true;

	// Use this for initialization
	void Start () 
	{
		anim = GetComponentInChildren<Animator>();
		rigidbody2D = GetComponent<Rigidbody2D>();
		isFalling = false;
	}
	
	void Die()
	{
		Debug.Log ("DEATH!");
		anim.SetBool ("isFalling", false);
		// Removes only this component, not the GameObject.
		Destroy (this);
	}

	// Update is called once per frame
	void Update() 
	{
        // Falling faster than -25 switches the camera to max damping. Landing restores normal
        // damping.
        if (rigidbody2D.velocity.y < cameraFollowThreshold)
        {
            if (_followCamera != null)
                _followCamera.setMaxDamp();
        }

		//when falling fast enough, the bunnies enter in the falling animation
		if (rigidbody2D.velocity.y < fallThreshold) 
        {
            if (!isFalling)
            {   
			anim.SetBool ("isFalling", true);
			isFalling = true;
			// Records where the fall started, so its height can be measured on landing.
			startPoint = transform.position;
            }
		} 
        else 
        {
            if (isFalling)
            {
                

                if (_followCamera != null)
                    _followCamera.setNormalDamp();

					anim.SetBool ("isFalling", false);
					isFalling = false;
					jumpPoint = transform.position;


					// A shake needs a fall of more than 10 units. The first landing never shakes;
					// it only clears isFIrstTime.
					if (Vector3.Distance (startPoint, jumpPoint) > fallShakeThreshold && !isFIrstTime) 
					{
						GameObject.Find ("Main Camera").GetComponent<CameraShake> ().Wave ();
						StartEffect ();
					} 
					else if (isFIrstTime) 
					{
						isFIrstTime = false;
					}
            }
		}
	}

	public void StartEffect()
	{
		Debug.Log ("Triggering " + trigger);
		if(triggerOnStart)
        {targetAnimator.SetTrigger (trigger);} //animation after having fallen
	}

	public void EndEffect()
	{
		Debug.Log ("Triggering " + trigger);
		if (triggerOnEnd)
        { targetAnimator.SetTrigger (trigger); }  //animation after having fallen
	}



}
