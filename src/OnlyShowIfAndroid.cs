using UnityEngine;

public class OnlyShowIfAndroid : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		#if !UNITY_ANDROID
		Destroy(this.gameObject);
		#endif
	}
}
