/*
 * Lowers a disco ball and runs the scene lights while it plays. Start looks up any reference left
 * unassigned, StartDiscoBall shows the sprite and starts its animations unless shouldHide is set,
 * and a coroutine turns the lights on and then off.
 */
using UnityEngine;
using System.Collections;

public class DiscoBall : MonoBehaviour {

	public Animation discoAnimation;
	public DiscoLightEffects myDiscoLightEffects;
	public GameObject discoBallSprite;
	public bool shouldHide;
	
	// Use this for initialization
	void Start () {
		if(discoAnimation == null)
		{
			discoAnimation = gameObject.GetComponent<Animation>();
		}
		if(myDiscoLightEffects == null)
		{
			myDiscoLightEffects = FindObjectOfType(typeof(DiscoLightEffects)) as DiscoLightEffects;
		}
		if(discoBallSprite == null)
		{
			discoBallSprite = GameObject.Find("DiscoBallSprite");
		}
	}
	
	public void StartDiscoBall()
	{
		if(!shouldHide)
		{
			discoBallSprite.SetActive(true);
			GetComponent<Animation>().Play("anim_DiscoBallComingDown");
			discoBallSprite.GetComponent<UIImageAnimator>().StartAnim();
			StartCoroutine(DiscoBallParty());
		}
	}
	
	IEnumerator DiscoBallParty()
	{
		myDiscoLightEffects.PlayDiscoLight();
		// The lights stop one second before the clip's length has passed, so a 5-second clip keeps
		// them on for 4 seconds.
		yield return new WaitForSeconds(discoAnimation.clip.length - 1.0f);
		myDiscoLightEffects.StopDiscoLight();
	}
	
}
