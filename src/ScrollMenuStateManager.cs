using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
#pragma warning disable 0219, 0414, 0649

/// <summary>
/// Swaps the level menu between the pre-completion circus layout and the post-completion
/// circus-and-town layout by relinking scroll content, snap count and score UI.
/// </summary>
public class ScrollMenuStateManager : MonoBehaviour {
	
	[Header("ScrollView GO Links To Change")]
	public ScrollRect mainScroll;				//Main Scroll Rect That Deternime all other lerp settings
	public HorizontalScrollSnap mainScrollSnap; //The horizobal scolling script
	public LevelMenuPosition mainScrollPos;		//The select camera positons

	[Header("LevelMenuScore GO Links To Change")]
	public LevelsMenuScores menuScores;			//Name kind of misleading because this is just the Circus UI Elements

	[Header("Parents of Levels")]
	public List<GameObject> levelObjParent;		//Levle Parent Scroll Views (For Circus, there will be 2)
	public int indexOfBossLevel;				//The Index of the Boss level for extra lerp movements, for clicking a boss level

	[Header("For Circus Only - Pre Game Complete")]
	public RectTransform circusBackDrop;		//Only Circus
	public Image scoreFillPre;					//Only Circus
	public Text scoreTextPre;					//Only Circus

	[Header("For Circus and Town - Post Game Compelte")]
	public RectTransform CircusAndTownBackDrop;  //Backdrop with more scrolling ability	
	public Image scoreFillPost;					//Circus and Town
	public Text scoreTextPost;					//Circus and Town

	[Header("Public Function Calls aftersetting state")]
	public UnityEvent onSetStateDone = new UnityEvent ();

	void Start () {
	}

	public void InitiateSetup(){

		List<LevelButton> levelBtnList = new List<LevelButton> ();

		// Collects every LevelButton under each parent; the one at indexOfBossLevel is the circus
		// boss.
		for (int i = 0; i < levelObjParent.Count; i++) {
			LevelButton[] lBtns = levelObjParent[i].GetComponentsInChildren<LevelButton>();
			for (int j = 0; j < lBtns.Length; j++) {
				levelBtnList.Add(lBtns[j]);
			}
		}
		// The post-completion layout once the circus boss level has a score.
		SetUpMenu(indexOfBossLevel < levelBtnList.Count && levelBtnList[indexOfBossLevel].myLevelScore > 0);
		onSetStateDone.Invoke ();
	}

	public void SetUpMenu(bool isPostGameComplete){
		if (isPostGameComplete) {
			circusBackDrop.gameObject.SetActive(false);
			CircusAndTownBackDrop.gameObject.SetActive(true);
			// Backdrop, scroll content and position script must all point at the same
			// RectTransform, or snapping uses the wrong bounds.
			mainScroll.content = CircusAndTownBackDrop;
			mainScrollPos.myBackdrop = CircusAndTownBackDrop;
			// Second snap stop differs per layout; it must be set before InitScrollPos reads the
			// positions.
			mainScrollPos.scrollPositions[1] = 60f;
			mainScrollPos.InitScrollPos();
			// Snap count matches the number of stops in this layout: 5 here, 2 in the
			// pre-completion layout.
			mainScrollSnap.itemCount = 5;
			menuScores.circusHappyMeter = scoreFillPost;
			menuScores.circusHappyMeterText = scoreTextPost;
		} else {
			circusBackDrop.gameObject.SetActive(true);
			CircusAndTownBackDrop.gameObject.SetActive(false);
			mainScroll.content = circusBackDrop;
			mainScrollPos.myBackdrop = circusBackDrop;
			mainScrollPos.scrollPositions[1] = -862.25f;
			mainScrollPos.InitScrollPos();
			mainScrollSnap.itemCount = 2;
			menuScores.circusHappyMeter = scoreFillPre;
			menuScores.circusHappyMeterText = scoreTextPre;
		}
	}
}
