using UnityEngine;
using System.Collections;


/// <summary>
/// CONTROL THE COLORED-METTER'S POINTER
/// </summary>
public class MeterPointer_WB : MonoBehaviour 
{

	public GameObject spriteHolder;

    public bool isDangerous;          //if it is dangerous, is red

	Vector3 otherGreenBoxScale;
	bool isFirstTime = true;

    /// <summary>
    /// Checks if the pointer is in the right or the wrong part of the colored meter bar
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter2D(Collider2D other) 
	{
        // The pointer keeps the state from the last zone it entered until it enters another tagged
        // zone.
        if (other.CompareTag("Key")) 
		{
			isDangerous = false;
		}
		
		if (other.CompareTag("Nothing"))  
		{
			isDangerous = true;
		}

		if (other.name.Contains("GreenBox"))
		{
			// Only the first green box's original scale is kept.
			if (isFirstTime) {
				isFirstTime = false;
				otherGreenBoxScale = other.transform.localScale;
				Debug.Log(otherGreenBoxScale);
			}
			// The green box grows to 1.8 while the pointer is inside and returns to 1.5 on exit,
			// each over 0.1 seconds.
			LeanTween.scaleY (other.gameObject, 1.8f, 0.1f);
		}
	}



    /// <summary>
    /// Return the other Scale from Green Box to the right scale
    /// </summary>
    /// <param name="other"></param>
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.name.Contains("GreenBox"))
		{
			Debug.Log("Exit");
			LeanTween.scaleY (other.gameObject, 1.5f, 0.1f);
		}

	}

    /// <summary>
    /// Plays the pop animation that is at the top of the pointer metter
    /// </summary>
	void PlayPopAnim()
	{
		spriteHolder.GetComponent<Animation> ().Play ("anim_PointerPop_01");
	}

    /// <summary>
    /// Resets the animation of the pointer IN THE METER
    /// </summary>
    public void PlayResetAnimation()
	{
		StartCoroutine(ResetAnimation());
	}

    /// <summary>
    /// Stops the swing, waits a second, then starts it over.
    /// </summary>
    /// <returns></returns>
	IEnumerator ResetAnimation()
	{
		GetComponent<Animation> ().Stop ("anim_PointerLeftRight_01");				//stop the current animation playing (loops to left or right)
		yield return new WaitForSeconds (1.0f);
		GetComponent<Animation>().Play("anim_PointerLeftRight_01");//start it over
	}

}
