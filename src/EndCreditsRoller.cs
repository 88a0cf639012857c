using UnityEngine;

public class EndCreditsRoller : MonoBehaviour
{
	public Animator creditsRollAnim;
	
	public float speed;
	
	public Vector3 firstPos;
	
	public bool isStart
	{
		get;set;
	}
	
	// Use this for initialization
	void Start () 
	{
		creditsRollAnim = gameObject.GetComponent<Animator>();
		isStart = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The Animator bool follows isStart every frame, so other code only has to set isStart to
		// start or stop the roll.
		if(isStart)
		{
			creditsRollAnim.SetBool("isCreditsRolling", true);
		}
		else
		{
			creditsRollAnim.SetBool("isCreditsRolling", false);
		}
	}
}
