using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0219, 0414, 0649

/// <summary>
/// Slides the score panel of the current location sideways when shown.
/// </summary>
public class MapScoresManager : MonoBehaviour {

	[Header("ScoreBoard Tweens")]
	public MapMovementManager localMovementRef;
	public GameObject circusScore;				//Circus Score Keeper
	public GameObject cityScore;				//City Score Keeper
	public GameObject forestScore;				//Forest Score Keeper
	public GameObject farmScore;				//farm Score Keeper

	public float scoreLocationOffset;			//How far the score tween needs to go from its origianl position
	[Header("Movement Variables")]
	public float moveTime;						//The time it takes to lerp to the next tween
	public LeanTweenType scoreTween;
	
    void Start () {

    }
	//Handle which tween to play, determinded by the current movement reference in its local time slot
	void PickTween(){
		// Directions alternate per location, +1, -1, +1, -1.
		if (localMovementRef.currentScene == MapMovementManager.transition.CircusComplete) {
			MoveScorePosition (1f, circusScore);
		} else if (localMovementRef.currentScene == MapMovementManager.transition.CityComplete) {
			MoveScorePosition (-1f, cityScore);
		} else if (localMovementRef.currentScene == MapMovementManager.transition.ForestComplete) {
			MoveScorePosition (1f, forestScore);
		} else if (localMovementRef.currentScene == MapMovementManager.transition.FarmComplete) {
			MoveScorePosition (-1f, farmScore);
		}

	}

	//Tween for the score, takes account for a direction, which is controlled by the dir mod, dependant on the direction the tweening bunny is going
	void MoveScorePosition(float dirMod, GameObject score){
		score.SetActive (true);
		// The target is an anchored position, as the tween moves the RectTransform's.
		RectTransform scoreRect = score.GetComponent<RectTransform>();
		LeanTween.move (scoreRect, new Vector2 (scoreRect.anchoredPosition.x + scoreLocationOffset * dirMod, 									
	                                                   scoreRect.anchoredPosition.y), moveTime).setEase (scoreTween);					
	}
}
