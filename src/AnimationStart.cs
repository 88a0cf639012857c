using UnityEngine;
using System.Collections;

/// <summary>
/// Animation start.
/// Should be placed on the object the plays the animation, the animation script should be placed on the actual animation also.
/// animationString is set to the animation script.  Thus making the animation playable through string, must be name correctly!
/// 
/// Needs to be sent a message to play.
///  animation for opening door is "openDoor"
///  Sequence for restarting scene is Slide_in_up
/// 
/// How to use:  we should the object as a prefab set the timeTillStartAnimation and the animationString names in the prefab
/// </summary>
public class AnimationStart : MonoBehaviour
{
	public float timeTillStartAnimation;
	public string animationString;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (StartAnimation());
	}
	
	// Allow other scripts to start the coroutine again for interstitial ad show.
	public void StartAnim()
	{
		StartCoroutine(StartAnimation());
	}
	
	/// <summary>
	/// The nearest BoxCollider on this object or its parents stays disabled while the clip plays,
	/// so it cannot be clicked mid-animation.
	/// </summary>
	IEnumerator StartAnimation()
	{
		BoxCollider bc = GetComponentInParent<BoxCollider>(); 
		if(bc != null)
		{
			bc.enabled = false;	
		}
		
		yield return new WaitForSeconds (timeTillStartAnimation);	
		
		Animation animation = gameObject.GetComponent<Animation>();
		
		animation.Play (animationString);
		
		// The do-while yields at least one frame before IsPlaying is first checked.
		do
		{
			yield return null;
		}while (animation.IsPlaying(animationString));
		
		if(bc != null)
		{
			bc.enabled = true;	
		}
	}
}
