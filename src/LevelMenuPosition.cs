/*
 * Places the level menu's backdrop to match the world of the last level played, and scrolls a
 * ScrollRect left or right when asked. InitScrollPos loads LASTLEVELINDEX before SetScrollPostion
 * turns it into a world number.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelMenuPosition : MonoBehaviour {

	public RectTransform myBackdrop;
	public float[] scrollPositions;
	public int lastLevelIndex;
	public bool alwaysFirstPanel;
	public ScrollRect scrollRect;
	public float speed;
	// Use this for initialization
	void Start () {
			
	}
	
	public void InitScrollPos()
	{
		lastLevelIndex = ObscuredPrefs.GetInt ("LASTLEVELINDEX", lastLevelIndex);
		SetScrollPostion();
	}
	
	void SetScrollPostion()
	{
		int currentWorld = WorldLevelManager.WhatsCurrentWorld(lastLevelIndex);
		// World 4 uses scrollPositions[0]. alwaysFirstPanel and worlds 0 to 3 use
		// scrollPositions[1], and any other world leaves the backdrop where it is.
		if(alwaysFirstPanel)
		{
			myBackdrop.anchoredPosition = new Vector2(scrollPositions[1], myBackdrop.anchoredPosition.y);
		}
		else if(currentWorld == 4)
		{
			myBackdrop.anchoredPosition = new Vector2(scrollPositions[0], myBackdrop.anchoredPosition.y);
		}
		else if(currentWorld == 0)
		{
			myBackdrop.anchoredPosition = new Vector2(scrollPositions[1], myBackdrop.anchoredPosition.y);
		}
		else if(currentWorld == 1)
		{
			myBackdrop.anchoredPosition = new Vector2(scrollPositions[1], myBackdrop.anchoredPosition.y);
		}
		else if(currentWorld == 2)
		{
			myBackdrop.anchoredPosition = new Vector2(scrollPositions[1], myBackdrop.anchoredPosition.y);
		}
		else if(currentWorld == 3)
		{
			myBackdrop.anchoredPosition = new Vector2(scrollPositions[1], myBackdrop.anchoredPosition.y);
		}
	}
	
	public void SwipeLeft()
	{
		StartCoroutine(scrollToLeftPistion());
	}
	public void SwipeRight()
	{
		StartCoroutine(scrollToRightPistion());
	}
	
	IEnumerator scrollToLeftPistion()
	{
		// Steps by speed once per frame until the position drops below 0, so speed 0.1 starting
		// from 0.35 takes four frames.
		while(scrollRect.horizontalNormalizedPosition >= 0)
		{	
			scrollRect.horizontalNormalizedPosition = scrollRect.horizontalNormalizedPosition - speed;
			yield return new WaitForEndOfFrame();
		}
	}
	
	IEnumerator scrollToRightPistion()
	{
		while(scrollRect.horizontalNormalizedPosition <= 1)
		{
			scrollRect.horizontalNormalizedPosition = scrollRect.horizontalNormalizedPosition + speed;
			yield return new WaitForEndOfFrame();
		}
	}
	
	IEnumerator scrollToMostRightPistion()
	{
		// Steps the same way as scrollToRightPistion, but keeps going until the position passes 2.
		while(scrollRect.horizontalNormalizedPosition <= 2)
		{
			scrollRect.horizontalNormalizedPosition = scrollRect.horizontalNormalizedPosition + speed;
			yield return new WaitForEndOfFrame();
		}
	}
	
	
}
