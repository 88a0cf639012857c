using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the level-select grid: boss and regular buttons for each world, then minigame buttons on
/// panel 4, and sizes every panel's grid.
/// </summary>
public class LevelButtonManager : MonoBehaviour {


	public Transform myLevelButton;
	public Transform myBossLevelButton; //The boss level buttons /w minigames in other than weight lifting
	public Transform myMGLevelButton;
	public GameObject[] levelPanels;
	public GridLayoutGroup[] levelPanelsGrid;

	public int currentLevelNumber;
	public int currentMGLevelNumber; //For Boss level
	public float panelGridCellSizeX;
	public float panelGridCellSizeY;
	public float panelGridSapcingX;
	public float panelGridSapcingY;
	public int panelGridConstraintCount;

	public bool isNoHappyFarm;

	public int[] myLevelSizes = new int[] {10,10,10,10, 11};

	public ScrollMenuStateManager menuState;
	
	// Use this for initialization
	void Start () {
		// Levels are numbered from 1 and counted up across all panels, so this must be reset
		// before the buttons are added.
		currentLevelNumber = 1; //This is important so we can assign each the right button properties.
		AddAllButtons ();
		for (int i = 0; i < levelPanels.Length; i++) {
			levelPanelsGrid [i].cellSize = new Vector2 (panelGridCellSizeX, panelGridCellSizeY);
			levelPanelsGrid [i].spacing = new Vector2 (panelGridSapcingX,panelGridSapcingY);
			// Panel 4 holds the minigame buttons and keeps its own column count.
			if (i != 4) {
				levelPanelsGrid [i].constraintCount = panelGridConstraintCount;
			}
		}

		//Must do after all the panels are filled with buttons
		menuState.InitiateSetup ();
	}

	void AddAllButtons() {
		// The last entry is the minigame panel, so only the first four are world panels;
		// isNoHappyFarm drops the fourth one as well.
		int max = myLevelSizes.Length-1; //Because the last array is a minigame!
		if (isNoHappyFarm) {
			max--;
		}
		int i = 0;
		for (; i <  max; i++) { 
			for (int j = 1; j <= myLevelSizes[i]; j++) {
				// Within panels 0 to 3, the last button of each world is a boss button.
				if (i < 4 && j == myLevelSizes[i]) {
					Transform temp = (Transform) Instantiate (myBossLevelButton, new Vector3 (0,0,0), Quaternion.identity); //hangle our prefab
					temp.GetComponent<LevelButton>().myLevelNumber = currentLevelNumber;
					temp.GetComponent<LevelButton>().myRealButtonNumber = j;
					temp.SendMessage ("LoadValues");
					temp.name = "LevelMenuUIBossButton_" + (i+1).ToString(); //to locate our tags
					// Passing false keeps the prefab's local layout instead of its world position.
					temp.SetParent (levelPanels[i].transform, false);	//Assign non false specifically, or it will still appear at the origin.
					currentLevelNumber ++;
				} else {
					Transform temp = (Transform) Instantiate (myLevelButton, new Vector3 (0,0,0), Quaternion.identity); //hangle our prefab
					temp.GetComponent<LevelButton>().myLevelNumber = currentLevelNumber;
					temp.GetComponent<LevelButton>().myRealButtonNumber = j;
					temp.SendMessage ("LoadValues");
					temp.name = "LevelMenuUIButton_" + (currentLevelNumber).ToString(); //to locate our tags
					temp.SetParent (levelPanels[i].transform, false);	//Assign non false specifically, or it will still appear at the origin.
					currentLevelNumber ++;
				}
			}
		}

		// A skipped world still uses up its level numbers: with sizes {10,10,10,10,11} the
		// minigames begin at 41, not 31.
		if (isNoHappyFarm) {
			currentLevelNumber += myLevelSizes[i];
		}
		
		for(int k = 1; k <= myLevelSizes [4]; k ++) { //Is constant for later use!
			currentMGLevelNumber++;
			Transform temp = (Transform) Instantiate (myMGLevelButton, new Vector3 (0,0,0), Quaternion.identity); //hangle our prefab
			temp.GetComponent<LevelButton>().myLevelNumber = currentLevelNumber;
			temp.GetComponent<LevelButton>().myRealButtonNumber = k;
			// This overwrites the value set on the line before, so minigame buttons end up with
			// their running minigame count.
			temp.GetComponent<LevelButton>().myRealButtonNumber = currentMGLevelNumber;
			temp.SendMessage ("LoadValues");
			temp.name = "LevelMenuUIButton_" + (currentLevelNumber).ToString(); //to locate our tags
			temp.SetParent (levelPanels[4].transform, false);  //Assign non false specifically, or it will still appear at the origin.
			currentLevelNumber ++;
		}
	}


}
