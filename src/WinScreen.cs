/*
 * Fills the win screen every frame with totals and counts from GameState and the Spawner. It swaps
 * in cheer messages for no lost bunnies, all treats collected and all caged animals freed.
 * Clicking the object named btn_Okay restores time to scale 1 and loads build index 7.
 */
using UnityEngine;

public class WinScreen : MonoBehaviour {

    public Spawner mySpawner;

	[HideInInspector]
    public TextMesh TotalBunnies;
    [HideInInspector]
    public TextMesh TotalTreats;
    [HideInInspector]
    public TextMesh TotalAnimals;

    [HideInInspector]
    public TextMesh CapturedNO;
    [HideInInspector]
    public TextMesh TreatsNO;
    [HideInInspector]
    public TextMesh AnimalsNO;

    public TextMesh txtEmptyBlank01;
    public TextMesh txtEmptyBlank02;
    public TextMesh txtEmptyBlank03;


	// Use this for initialization
	void Start () {


    }
	
	// Update is called once per frame
	void Update () {

        // Only the bunny total is guarded; the other text fields and GameState.Instance must exist
        // every frame.
        if (mySpawner != null) {
			TotalBunnies.text = mySpawner.bunniesAvailable.ToString();
		}
        
        TotalTreats.text = GameState.Instance.TreatsInScene.Length.ToString();
        TotalAnimals.text = GameState.Instance.CagedAnimalsInScene.Length.ToString();


        // The captured count shows lost bunnies, not saved ones.
        CapturedNO.text = GameState.Instance.lostBunnies.ToString();
        TreatsNO.text = GameState.Instance.TreatsCount.ToString();
        AnimalsNO.text = GameState.Instance.AnimalsCount.ToString();

        // A message, once set, stays, since no branch clears it.
        if (GameState.Instance.lostBunnies == 0) {
            txtEmptyBlank01.text = "YOU SAVED ALL THE BUNNIES! YAY!";
        }

        if (GameState.Instance.TreatsCount == GameState.Instance.TreatsInScene.Length) {
            txtEmptyBlank02.text = "YUMMY!";
            Debug.Log("yummy");
        }
        if (GameState.Instance.AnimalsCount == GameState.Instance.CagedAnimalsInScene.Length) {
            txtEmptyBlank03.text = "YESH~!";
            Debug.Log("yesh");
        }
    }

    void OnMouseDown() {

        if (gameObject.name == "btn_Okay") {
            Time.timeScale = 1;
            Application.LoadLevel(7);
        }
        
    }
}
