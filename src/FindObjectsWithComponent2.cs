using UnityEngine;

/// <summary>
/// This script is an example of how to find multiple game objects that have the same component on them.
/// </summary>

public class FindObjectsWithComponent2 : MonoBehaviour
{
  /// <summary>
  /// FindObjectsOfType lists only active objects. With none found the array is empty and nothing is
  /// logged.
  /// </summary>
  void Start()
  {
	  // Find all active scripts of type LoadingImage in the entire game
	  LoadingImage[] scripts = FindObjectsOfType(typeof(LoadingImage)) as LoadingImage[];

	  // Output their names to the console
	  foreach (LoadingImage script in scripts)
		  Debug.Log("LoadingImage in: " + script.gameObject.name);

  }
}
