using UnityEngine;

public class WAMTimer : MonoBehaviour
{

	public GameManager_WAM manager;

    private UnityEngine.UI.Text text;

	// Use this for initialization
	void Start ()
    {
        text = GetComponent<UnityEngine.UI.Text>();
	}
	
	// Update is called once per frame
	void Update ()
    {
		// Shows the game manager's Clock with two decimals, for example 12.50.
		text.text = manager.Clock.ToString("F2");
	}
}
