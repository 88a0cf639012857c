/*
 * Makes sure a MusicManager exists by reusing one found in the scene and instantiating
 * myMusicManager only when none is found.
 */
using UnityEngine;

public class MusicSpawner : MonoBehaviour 
{
	private Transform musicManager;			//MusicManager prefab must be on the scene after game starts.
	public Transform myMusicManager;
	public MusicManager existingMusicManager;
	public bool isStartMenu;

	public GameObject myCamera;

	void Start () 
	{
		existingMusicManager = FindObjectOfType(typeof(MusicManager)) as MusicManager;
		if(existingMusicManager == null)
		{
			existingMusicManager = Instantiate(myMusicManager).GetComponent<MusicManager>();
		}
	}

	public void MusicMoveOutOfCamera()
	{
		// Makes the manager a root object, so it no longer moves with its former parent.
		existingMusicManager.transform.parent = null;
	}
}
