/*
 * Provides two public, parameterless methods that UI events or other scripts can call.
 */
using UnityEngine;

public class RecordingShare : MonoBehaviour {

    public void ShowRecordingShare(){
    }

    public void ShowEveryplay()
    {
    }

}
