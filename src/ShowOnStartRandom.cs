using UnityEngine;
using System.Collections;

public class ShowOnStartRandom : MonoBehaviour {
    //use this script to toggle visibility of a component (not the script but any GameObject) on Awake() + random seconds

    public GameObject[] myGameObject;
    public float maxRandomValue;

    void Awake() {
        //show all the specified components after a random delay
        for (int i = 0; i < myGameObject.Length; i++) {
            StartCoroutine(RandomStartTime(i)); 
            
        }
    }

    /// <summary>
    /// A call after Awake starts a fresh random delay per object; objects that are already active
    /// simply stay active.
    /// </summary>
    public void StartTheCoroutine() {
        for (int i = 0; i < myGameObject.Length; i++) {
            StartCoroutine(RandomStartTime(i));
        }
    }

    IEnumerator RandomStartTime(int i)
    {
        // The float overload gives a delay anywhere in 0 to maxRandomValue; WaitForSeconds runs in
        // scaled time, so slow motion stretches it.
        float rn = Random.Range(0, maxRandomValue);
        yield return new WaitForSeconds(rn);
        myGameObject[i].SetActive(true); 

    }
}
