/*
 * Lazily finds or creates one component of type T and shares it through the static Instance
 * property. Each T has its own static fields, because statics belong to the constructed generic
 * type.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour 
{
	private static object _lock = new object();
	private static T _instance;
	private static bool applicationIsQuitting = false;

	public static T Instance
	{
		get 
		{
			// Once applicationIsQuitting is set, callers get null and nothing is created.
			if (applicationIsQuitting) 
			{
				return null;
			}
			
			lock(_lock)
			{
				if (_instance == null)
				{
					_instance = (T) FindObjectOfType(typeof(T));
					
					// With more than one T in the scene, the first one found is returned.
					if (FindObjectsOfType(typeof(T)).Length > 1)
					{
						return _instance;
					}
					
					// With none in the scene, a new GameObject named after T is made to host it.
					if (_instance == null) 
					{
						GameObject singleton = new GameObject();
						_instance = singleton.AddComponent<T>();
						singleton.name = "(singleton) "+ typeof(T).ToString();
					}
				}
				return _instance;
			}
		}
	}
	
	public void OnDestroy () 
	{
		Destroy(_instance);
	}
	
	public void OnLevelWasLoaded()
	{
		applicationIsQuitting = false;
	}
}
