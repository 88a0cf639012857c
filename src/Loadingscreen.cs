using UnityEngine;

/// <summary>
/// Put this script on the Main Camera with the Camera component
/// </summary>
public class LoadingScreen : MonoBehaviour {

    public Color backgroundColor = Color.black;
    public Color textColor = Color.blue;
    public string message = "Loading...";

	// Use this for initialization
	void Start () {
        Camera.main.backgroundColor = backgroundColor;
	}

    //Show the message.
    void OnGUI() {
        // The old colour is put back afterwards so other OnGUI drawing is not tinted.
        Color oldColor = GUI.contentColor;  // grab the original gui color
        GUI.contentColor = textColor;     // set the GUI color to our new color

        int itemWidth = 60;
        int itemHeight = 20;
        // The offset is the full item size rather than half, so the label sits a little up and
        // left of centre.
        float xPos = Screen.width/2 - itemWidth;
        float yPos = Screen.height/2 - itemHeight;
        Rect rect1 = new Rect(xPos,yPos,itemWidth,itemHeight);
        GUI.Label(rect1, message);

        GUI.contentColor = oldColor;      // restore the original gui color
    }
}
