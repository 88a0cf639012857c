using UnityEngine;

public class HideOnStart : MonoBehaviour {
    //use this script to toggle invisibility of a component (not the script but any GameObject) on Awake()
    public GameObject[ ] myGameObject;

	void Awake(){
		//hide all the the specified components
        for( int i = 0; i < myGameObject.Length; i++ )
        {
            // Every entry must be assigned; unlike ShowOnStart, nothing here skips a null slot.
            myGameObject[i].SetActive(false);
        }
	}
}
