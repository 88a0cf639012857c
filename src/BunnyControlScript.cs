using UnityEngine;

public class BunnyControlScript : MonoBehaviour
{
	// Bunny scripts
	public PlatformerBunnyMovement bunnyMovementScript;

	// Speed values
	public float jumpSpeed;			// the amount of force to add when jumping
	public bool isRight;
	public bool isMoving;

	public bool movingLeft;
	public bool movingRight;

	public float maxMovingSpeed;
	public float maxAnimSpeed;

	// Ground things
	const float k_GroundedRadius = .2f; // Radius of the overlap circle to determine if grounded
	[SerializeField] private LayerMask m_WhatIsGround;  // A mask determining what is ground to the character
	private Transform m_GroundCheck;    // A position marking where to check if the player is grounded.
	public bool m_Grounded;
	
	public bool isFirtTime = true;

	void Awake ()
	{
		// Setting up references.
		m_GroundCheck = transform.Find("GroundCheck");
	}

	void Start ()
	{
		Input.multiTouchEnabled = true;
		bunnyMovementScript.ChangeDirection(true);
		isRight = true;
		// The inspector speed is used as the maximum, and the bunny starts from standing.
		maxMovingSpeed = bunnyMovementScript.movingSpeed;
		bunnyMovementScript.movingSpeed = 0;
	}

	// all FixedUpdate methods
	void FixedUpdate()
	{
		// Reset every step so the flag only reflects this step's overlap test.
		m_Grounded = false;
		checkGrounded();

		//change direction when needed
		float h = CnControls.CnInputManager.GetAxis ("Horizontal");

		if (
			Input.GetKey (KeyCode.UpArrow)
		    || CnControls.CnInputManager.GetButtonDown ("Jump")
			
		    ) {
			
			if(m_Grounded)
			{
				m_Grounded = false;
				GetComponent<Rigidbody2D>().AddForce(new Vector2(0,jumpSpeed),ForceMode2D.Impulse);
				
			}
			else
			{
			}
			
		}
		if(h < 0)
		{
			// isFirtTime is never cleared here, so every step with input re-sends ChangeDirection
			// while it stays true.
			if(isRight || isFirtTime)
			{
				isRight = false;
				bunnyMovementScript.ChangeDirection(false);
				isMoving = true;
			}
		}
		if(h > 0)
		{
			if(!isRight || isFirtTime)
			{
				isRight = true;
				bunnyMovementScript.ChangeDirection(true);
				isMoving = true;
			}
		}
		// Any step with no horizontal input stops the bunny at once rather than slowing it down.
		if(h == 0)
		{
			isMoving = false;
		}


		//Acceleration
		if(isMoving)
		{
			bunnyMovementScript.setAnimSpeed(maxAnimSpeed);
			
			// Adds 0.1 per physics step while at or below the maximum, so it can go up to 0.1 past
			// it; at 50 steps per second, a maximum of 2.8 is reached in about 0.56 s.
			if(bunnyMovementScript.movingSpeed <= maxMovingSpeed)
			{
				bunnyMovementScript.movingSpeed += 0.1f;
			}
		}
		else
		{
			bunnyMovementScript.setAnimSpeed(1);
			
			if(bunnyMovementScript.movingSpeed > 0)
			{
				bunnyMovementScript.movingSpeed = 0;
			}
		}
	}
	
	// all  ground checking things
	void checkGrounded()
	{
		Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
		for (int i = 0; i < colliders.Length; i++)
		{
			// The bunny's own collider is ignored so that it never counts as ground for itself.
			if (colliders[i].gameObject != gameObject)
			{
				m_Grounded = true;
			}
		}
	}
}
