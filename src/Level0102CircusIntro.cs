using UnityEngine;

public class Level0102CircusIntro : MonoBehaviour 
{
	public bool isCircusLevel01;
	public bool isCircusLevel02;
	public bool isCircusLevel03;
	
	void Awake()
	{
		// Set in Awake, before LevelIntro reads them in its Start. Both intro flags are cleared
		// first, so only the level that sets them gets them. A LevelIntro must exist in the scene.
		LevelIntro myLevelIntro = FindObjectOfType(typeof(LevelIntro)) as LevelIntro;
		
		myLevelIntro.isNoPickUpUI = false;
		myLevelIntro.isPickUpUIIntro = false;
		
		if(isCircusLevel01)
		{
			myLevelIntro.isNoPickUpUI = true;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		if(isCircusLevel02)
		{
			// All three singleton flags are set together for circus level 2.
			PUsUIPieIntro.Instance.isPickUpChainCanBeBroken = true;
			PUsUIPieIntro.Instance.isPUsUIIntro = true;
			PUsUIPieIntro.Instance.isFirstPULevel = false;
		}
	}
}
