/*
 * Moves to another scene when this object is clicked: build index 1 from a cutscene, otherwise the
 * next build index. A cutscene also moves on by itself after introTime seconds, through the
 * UIManager's LoadLevel message.
 */
using UnityEngine;
using System.Collections;

public class ClickNextLevel : MonoBehaviour {

    public UIManager myUIManager;

    //For Cutscene only
    public bool isCutscene;
    public float introTime;

    public bool isSubmissionBuild;

	// Use this for initialization
	void Start () {
        if (isCutscene) {
            myUIManager = FindObjectOfType(typeof(UIManager)) as UIManager;
            StartCoroutine(WaitForStory());
        }

        // OnMouseDown needs the collider, so disabling it along with the sprite removes the button
        // entirely.
        if (isSubmissionBuild) {
            this.GetComponent<SpriteRenderer>().enabled = false;
            this.GetComponent<BoxCollider>().enabled = false;
        }

    }

    void OnMouseDown() {
        //For Cutscene Screen
        if (isCutscene) {
            Application.LoadLevel(1);
        } else {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    IEnumerator WaitForStory() {
        yield return new WaitForSeconds(introTime);
        myUIManager.SendMessage("LoadLevel", 1);
    }

    /// <summary>
    /// myUIManager is found in Start only for cutscenes; otherwise it must be assigned in the
    /// inspector.
    /// </summary>
    public void LoadFirstLevel() {
        myUIManager.SendMessage("LoadLevel", 1);
    }
	
}
