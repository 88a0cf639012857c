using UnityEngine;
using System.Collections;

/// <summary>
/// The Script for each of the 3 hats, it activates the hat content.
/// </summary>
public class Hat_WAM : MonoBehaviour {
         
	/// <summary>
	/// Indexed by wave pieces 0 to 2, so this array needs at least three entries.
	/// </summary>
	public Target_WAM[] HatContents;						//stuff that is hiding underneath the hat
	public GameObject redCross;
	public GameObject greenCross;	

	public int randomContentNumber;							//the # of the thing the hat is gona pop up

    public float minTime;                       //min time for autonomous behavior
    public float maxMaxTime = 7.5f;              //max time for autonomous behavior
   
    public float scoreMaxSpeed = 10;                 //Sets the score where the game is the fastest
    public float minMaxTime = 3.75F;      //The max the maxTime can get
    public float maxStillTime = 2.0f;       //How much time the target stays up when the game begins
    public float minStillTime = 0.75f;      //How much time the target stays up when the game is maxed difficulty

    public float animationTimeHitScale = 4.0f;  //when you hit the target during the animation it should go down before the animation ends

    
    void Start()
    {
        StartCoroutine("AutonomousBehavior");
    }
    
    
    /// <summary>
    /// The time that a target will remain away
    /// </summary>
    /// <returns>The time for action</returns>
    private float getTimeForAction()
    {
        // Lerp clamps t to between 0 and 1. With score 5 and scoreMaxSpeed 10, the ceiling drops
        // by 1.875, so the result lies in the range minTime to 5.625.
        float decreasePerSec = Mathf.Lerp(0.0f, maxMaxTime - minMaxTime, GameManager_WAM.instance.myScore / scoreMaxSpeed);
        return Random.Range(minTime, maxMaxTime - decreasePerSec);
    }


     /// <summary>
    /// The time that a target stays up
    /// </summary>
    /// <returns>The show time.</returns>
     private float getShowTime()
     {
         float currentScore = (float)GameManager_WAM.instance.myScore;
         // The stay-up time shrinks from 2 to 0.75 as the score nears hardDifficultyStartScore,
         // which must be above zero. At half of it, the target stays up 1.375 seconds.
         return Mathf.Lerp(maxStillTime, minStillTime, currentScore / (float)GameManager_WAM.instance.hardDifficultyStartScore);
     }
	
	/// <summary>
	/// Handles appearance of this hat's targets
	/// </summary>
	/// <returns>The by itself hats.</returns>
	IEnumerator AutonomousBehavior()
	{
		Debug.Log ("Starting");
		while (true) 
        {   //Forevermore
            // While the game is inactive, this waits a frame at a time and does not count down its
            // spawn timer.
            if (!GameManager_WAM.instance.isGameActive) //if the game is over, this function won't be used
            {
                yield return null;
                continue; //The loop will be skipped
            }
			float timeForAction = getTimeForAction();

			//wait until it is time to appear
			yield return new WaitForSeconds (timeForAction);

			//come up for a time, and then go down
            float showTime = getShowTime();
            yield return StartCoroutine(GoUpAndDown(showTime));
            
		}
	}



    /// <summary>
    /// Begins the hat content appear.
    /// </summary>
	public void BeginHatContentAppear(float time)
	{
        
        // This can run alongside AutonomousBehavior on the same hat.
        StartCoroutine(GoUpAndDown(time));
	}

    
	/// <summary>
	/// Gets the next content.
	/// </summary>
	int getNextContent()
	{
        return GameManager_WAM.instance.getPiece();
	}

	/// <summary>
	/// Goes up and down.
	/// </summary>
	IEnumerator GoUpAndDown(float time)
	{

        // The piece is drawn only after this 1 second delay.
        yield return new WaitForSeconds(1);
		randomContentNumber = getNextContent(); 	//the next content comes from the wave
		
		// The content and its collider are kept in local variables because randomContentNumber
		// is a field, and another run on this hat may overwrite it.
		Target_WAM myContent = HatContents[randomContentNumber];
		BoxCollider2D bCol = myContent.GetComponent<BoxCollider2D>();
		bCol.enabled = true;
		myContent.GetComponent<Animation> ().Play ("Anim_TargetUp_01");  //content goes up
		myContent.isActive = true;		//it is now active

		//waits for the given time
		yield return new WaitForSeconds(time);

		// If the target was hit, ActivateTarget already played the down animation and cleared
		// isActive.
		if (myContent.isActive) 
		{												//if the content is still up
            myContent.GetComponent<Animation>().Play("Anim_TargetDown_01");//content goes down
		}

        //Gives the time of the animation TargetDown to the WaitForSeconds so that the Hat can hide the target before the next Target comes up  
		yield return new WaitForSeconds (myContent.GetComponent<Animation>()["Anim_TargetDown_01"].length/animationTimeHitScale);

		myContent.isActive = false;		//it is not active  
		redCross.SetActive (false);
		greenCross.SetActive (false);


		//wait for animation to end
		yield return new WaitForSeconds (0.3f);
		bCol.enabled = false;
	}


}
