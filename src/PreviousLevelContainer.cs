/*
 * Survives one scene load to remember the scene it started in. If the next scene is a listed
 * secret level, that name is given to the pause menu as the level to resume. The object then
 * destroys itself.
 */
using UnityEngine;

public class PreviousLevelContainer : MonoBehaviour {
	
	public string previousLevel;
	public UIManager_PauseMenu myUIPauseMenu;
	public int sceneOpenCount;

	public string[] secretLevelNames;

	void Awake()
	{
		DontDestroyOnLoad( this.transform.gameObject );
	}

	void Start () 
	{
		transform.parent = null;
	
		if( sceneOpenCount == 0 )
			previousLevel = Application.loadedLevelName;

		// The counter goes from 0 to 1 here and from 1 to 2 on the next load, which ends the
		// object.
		sceneOpenCount++;

	}

	
	void OnLevelWasLoaded () 
	{

		if (sceneOpenCount == 0) {
			
			previousLevel = Application.loadedLevelName;
		}
		
		
		if (sceneOpenCount == 1) {

			for (int i = 0; i < secretLevelNames.Length; i++)
			{
				if (Application.loadedLevelName == secretLevelNames[i])
				{
					myUIPauseMenu = FindObjectOfType (typeof(UIManager_PauseMenu)) as UIManager_PauseMenu;
					myUIPauseMenu.resumeGameLvl = previousLevel;
				}
			}
			
			sceneOpenCount++;
			
		}

		
		if (sceneOpenCount == 2) {
			Object.Destroy( this.gameObject );
		}
		
		
	}
	
	
}
