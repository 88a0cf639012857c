using UnityEngine;

public class HopBunny : MonoBehaviour
{
    //Bunny Animation variables:
    public Animator hoppingBunnyAnimation;
 
    private int rnd;			//Counter of Random shuffling of two bunny idle animation
    private float freefalling;	//Counter that lessen the size of normal bunny while falling
    public bool isBlinkingEnable;	//Bool that determines if bunny will blink
    public float blinkRandomInterval;	//Time of Random blinking
    public float blinkDelay = 2f;
    [Range(0.1f, 0.75f)]	//Properties of critical damping curve transition speed - slow/fast bunny shrink
	public float transitionSpeed = 0.25f;


    /// <summary>
    /// Picks an idle clip at random and forces blinking on, whatever the inspector says.
    /// </summary>
    public void Start()
    {
        // This replaces any Animator assigned in the inspector.
        hoppingBunnyAnimation = GetComponent<Animator>();
   
        BunnyIdleShuffle();		//Calling Idle Bunny Animation
        isBlinkingEnable = true;	//Equals to TRUE
    }

    public void Update()
    {

        if (hoppingBunnyAnimation.GetBool("isFalling") == true)
        {
            hoppingBunnyAnimation.SetFloat("Freefall", freefalling);
            // The value sent lags one frame behind the counter. The counter resets to 0 whenever
            // isFalling is false, which restarts the shrink.
            freefalling += Time.deltaTime;	//Calling Bunny Falling Animation.. Bunny get smaller
        }
        else
        {
            freefalling = 0;
        }

      

    }

    //Idle animation
    public void BunnyIdleShuffle()
    {
        // Integer Random.Range excludes 2, so Idle State is 0 or 1.
        rnd = Random.Range(0, 2);
        // Layer 1 is weighted 1 in idle and plain hopping, and 0 while falling or during
        // strawberry, key and candy animations.
        hoppingBunnyAnimation.SetLayerWeight(1, 1);
        hoppingBunnyAnimation.SetInteger("Idle State", rnd);
        hoppingBunnyAnimation.SetBool("isHopping", false);
        hoppingBunnyAnimation.SetBool("isFalling", false);
    }

    public void BunnyIdle00()
    {
        hoppingBunnyAnimation.SetLayerWeight(1, 1);
        hoppingBunnyAnimation.SetInteger("Idle State", 0);
        hoppingBunnyAnimation.SetBool("isHopping", false);
        hoppingBunnyAnimation.SetBool("isFalling", false);
    }

    public void BunnyIdle01()
    {
        hoppingBunnyAnimation.SetLayerWeight(1, 1);
        hoppingBunnyAnimation.SetInteger("Idle State", 1);
        hoppingBunnyAnimation.SetBool("isHopping", false);
        hoppingBunnyAnimation.SetBool("isFalling", false);
    }

    public void BunnyHopping()
    {
        // While TriggerStrawberry is set, the second layer stays off and no blink is fired.
        if (hoppingBunnyAnimation.GetBool("TriggerStrawberry") == true)
        {
            hoppingBunnyAnimation.SetLayerWeight(1, 0);
        }
        else
        {
            BunnyIsBlinkingOne();
            hoppingBunnyAnimation.SetLayerWeight(1, 1);
        }
        hoppingBunnyAnimation.SetBool("isFalling", false);
        hoppingBunnyAnimation.SetBool("isHopping", true);
    }

    public void BunnyFalling()
    {
        hoppingBunnyAnimation.SetLayerWeight(1, 0);
        hoppingBunnyAnimation.SetBool("isHopping", false);
        hoppingBunnyAnimation.SetBool("isFalling", true);
    }
    public void BunnyIsBlinkingOne()
    {
        hoppingBunnyAnimation.SetTrigger("IsBlinkingOne");
    }

    //Eating death Strawberry animation
    public void BunnyIsEatingStawberry()
    {
        hoppingBunnyAnimation.SetBool("isHopping", false);
        hoppingBunnyAnimation.SetTrigger("TriggerStrawberry");
    }

    //Teleporter Animation
    public void BunnyPickupKey()
    {
          hoppingBunnyAnimation.SetLayerWeight(1, 0);
          hoppingBunnyAnimation.SetBool("isHopping", false);
          hoppingBunnyAnimation.SetTrigger("IsPickupKey");
    }

    //Candy Animation
   	public void BunnyPickupCandy()
   	{
   	      hoppingBunnyAnimation.SetLayerWeight(1, 0);
   	      hoppingBunnyAnimation.SetBool("isHopping", false);
   	      hoppingBunnyAnimation.SetTrigger("IsPickupCandy");
   	}
}
