/*
 * Plays a tag-matched Animator trigger and the hedgehog pop animation with sound whenever the Trap
 * on this object forwards a collision.
 */
using UnityEngine;

[RequireComponent(typeof(Trap))]
public class TrapTagAnimation : MonoBehaviour {
	
	public Animator animator;
	
	public string tag;
	
	public string animationTrigger;
	
	public GameObject hedgehogPopAnim;
	
	void OnCollider(GameObject other)
{
		if(other.tag == this.tag){
			animator.SetTrigger(animationTrigger);
			HedgehogPopping();
		}
}
	
	void HedgehogPopping()
	{
		hedgehogPopAnim.GetComponent<Animation>().Play("anim_HedgehogPop");
		GetComponent<AudioSource>().Play();
	}
}
