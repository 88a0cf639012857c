/*
 * Sets up a level-select button from saved progress. LoadValues runs once UIManager exists and
 * shows either the level's score as a meter fill with its number, or a mini-game icon. It also
 * disables and dims locked buttons. StartLevel asks UIManager to load the level half a second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelButton : MonoBehaviour 
{
	public int myLevelNumber;
	public float myLevelScore;
	public int myRealButtonNumber;
	public Text myButtonNumber;
	public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;
	public UIManager myUIManager;
	public Image happyMeter;
	Button button;

	public bool isMGButton;
	public Image miniGameIcon;
	public Sprite[] miniGameIcons;


	// Use this for initialization
	void Start () {

		if(isMGButton)
		{
		}
	}
	
	//this way ui manager will be found last after awake
	public void LoadValues()
	{
		myUIManager = FindObjectOfType(typeof (UIManager)) as UIManager;
		if(!isMGButton)
		{
			// A stored score of 75 fills the meter to 0.75.
			myLevelScore = ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[myLevelNumber], myLevelScore);
			happyMeter.fillAmount = myLevelScore * 0.01f;
			myButtonNumber.text = myRealButtonNumber.ToString();
		}
		if(isMGButton)
		{
			// Icons are numbered from one, so myRealButtonNumber 1 shows miniGameIcons[0].
			miniGameIcon.sprite = miniGameIcons[myRealButtonNumber - 1];
		}

		button = GetComponent<Button>();
		if(!UNLOCK_ALL_LEVELS)
		{
			LoadUnlockedState();
		}
		if(!button.interactable)
		{
			if(!isMGButton)
			{
				Color c = myButtonNumber.color;
				c.a = 0.5f;
				myButtonNumber.color = c;
			}
			else
			{
				Color c = miniGameIcon.color;
				c.a = 0.5f;
				miniGameIcon.color = c;
			}
		}
	}
	
	public void NewOnClickFunc()
	{
		GameObject.Find("UIButtonSounds").GetComponent<SetSoundVolume>().PlayUIButtonSound();
		GameObject.Find("Panel_StatsBox").GetComponent<Animation>().Play("anim_LevelMenuRibbonGoingUp");
		GameObject.Find("btn_settingsmenu").GetComponent<Animation>().Play("anim_settingbuttonGoingDown");
	}
	
	public void StartLevel()
	{
		Invoke("sendLoadCall", 0.5f);

	}
	
	void sendLoadCall()
	{
		myUIManager.SendMessage("LoadLevel", myLevelNumber);
	}

	void LoadUnlockedState()
	{
		// Level 1 is never locked here. Any other level is disabled when its key, for example
		// "3_unlocked", is missing or 0.
		if(myLevelNumber == 1)
		{
			return;
		}
		if(ObscuredPrefs.GetInt(myLevelNumber + "_unlocked", 0) == 0)
		{
			button.interactable = false;
		}
	}


	private static bool UNLOCK_ALL_LEVELS = false;
}
