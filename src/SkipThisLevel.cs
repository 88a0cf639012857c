/*
 * Leaves this scene as soon as it starts, by build index or by name.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SkipThisLevel : MonoBehaviour 
{
	public bool isByString;
	public bool isBossLevel;
	public string nextLevelName;

	void Start () 
	{
		if(!isByString)
		{
			// Without isByString, loads the next build index; for example, index 4 loads 5.
			Application.LoadLevel(Application.loadedLevel + 1);
		}

		if(isByString && isBossLevel)
		{
			// A boss level moves on only while ISBOSSLEVELON is still 0.
			int unclocked = ObscuredPrefs.GetInt("ISBOSSLEVELON", 0);
			if(unclocked == 0)
			{
				Application.LoadLevel(nextLevelName);
			}
		}
		else if(isByString)
		{
			Application.LoadLevel(nextLevelName);
		}
	}
}
