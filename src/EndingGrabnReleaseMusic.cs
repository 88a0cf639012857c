using UnityEngine;
using System.Collections;

public class EndingGrabnReleaseMusic : MonoBehaviour
{	
	public MusicManager myMusicManager;
	
	public AnimationClip myAnimation;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine( WaitToRelease() );
	}
	
	/// <summary>
	/// The music manager is looked up only after a 0.1 s delay. Once reparented, it follows this
	/// object's lifetime.
	/// </summary>
	IEnumerator WaitToRelease()
	{
		yield return new WaitForSeconds(.1f);
		
		myMusicManager = FindObjectOfType(typeof(MusicManager)) as MusicManager;
	
		//Grap the music manager and throw it out of this scene
		myMusicManager.transform.SetParent (gameObject.transform);
		
		// The fade is requested two seconds before the clip ends, counted from the reparent. A 30
		// s clip gives 28 s.
		yield return new WaitForSeconds(myAnimation.length-2);

		myMusicManager.SendMessage("MusicFadeOutMusic");
	}
}
