using UnityEngine;

public class ShowOnStart : MonoBehaviour {
    //use this script to toggle visibility of a component (not the script but any GameObject) on Awake()
    public GameObject[ ] myGameObject;

    /// <summary>
    /// Awake runs only once, so an object hidden later stays hidden unless another script activates
    /// it again.
    /// </summary>
    void Awake() {
        //show all the the specified components
        for( int i = 0; i < myGameObject.Length; i++ ) {
            //if the gameobject is set, than activate (set visible on Awake()), else do nothing.
            //here, we can handle the case where the there is no gameobject assigned
            if( myGameObject[i] != null ) {
                myGameObject[i].SetActive( true );}
        }
    }
}
