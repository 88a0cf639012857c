/*
 * On start, saves 1 under "<scene index + 1>_unlocked".
 */
using UnityEngine;

public class UnlockOnWin : MonoBehaviour {

	void Start () {
		
		Debug.Log("Unlocked "+ (Application.loadedLevel+1));
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt((Application.loadedLevel+1) + "_unlocked", 1);
		
	}
}
