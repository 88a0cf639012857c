/*
 * Activates the world-name object for the current scene by comparing its build index with running
 * totals of each world's level count.
 */
using UnityEngine;

public class WorldNameDisplay : MonoBehaviour 
{
	public GameObject[] txtWorldName;
	
	public int levelIndexNumber;

	public int[] worldLevelSize;
	
	// Use this for initialization
	void Start () 
	{
		levelIndexNumber = Application.loadedLevel;
		
		GetWorldLevelData();
	
		GetWorldName();
	}
	
	void GetWorldLevelData()
	{
		// Entry k gets the sizes of worlds 0 to k added to its inspector value, which thus acts as
		// an offset; running this twice would add them again.
		worldLevelSize[0] += WorldLevelManager.WhatsWorldLevelSize(0);
		worldLevelSize[1] += WorldLevelManager.WhatsWorldLevelSize(0);
		worldLevelSize[1] += WorldLevelManager.WhatsWorldLevelSize(1);
		worldLevelSize[2] += WorldLevelManager.WhatsWorldLevelSize(0);
		worldLevelSize[2] += WorldLevelManager.WhatsWorldLevelSize(1);
		worldLevelSize[2] += WorldLevelManager.WhatsWorldLevelSize(2);
		//world 4 - hallow
		worldLevelSize[3] += WorldLevelManager.WhatsWorldLevelSize(0);
		worldLevelSize[3] += WorldLevelManager.WhatsWorldLevelSize(1);
		worldLevelSize[3] += WorldLevelManager.WhatsWorldLevelSize(2);
		worldLevelSize[3] += WorldLevelManager.WhatsWorldLevelSize(3);

	}
	
	void GetWorldName()
	{
		// With sizes 10, 12, 8 and 9 and zero offsets, the bounds are 10, 22, 30 and 39, so index
		// 15 shows the second name; above 39 no name shows.
		if (levelIndexNumber <= worldLevelSize[0])
		{
			txtWorldName[0].SetActive(true);
		}
		if((levelIndexNumber > worldLevelSize[0]) && (levelIndexNumber <= worldLevelSize[1]))
		{
			txtWorldName[1].SetActive(true);
		}
		if((levelIndexNumber > worldLevelSize[1]) && (levelIndexNumber <= worldLevelSize[2]))
		{
			txtWorldName[2].SetActive(true);
		}
		if((levelIndexNumber > worldLevelSize[2]) && (levelIndexNumber <= worldLevelSize[3]))
		{
			txtWorldName[3].SetActive(true);
		}
	}
}
