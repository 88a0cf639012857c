/*
 * Eases a ScrollRect to one of its evenly spaced item positions after each drag, leaning toward
 * the direction of the swipe. OnBeginDrag cancels any snap still running and stores the pointer's
 * world position. OnEndDrag replaces the event delta with the distance dragged in world space and
 * passes it to SnapRect. If the stored flag canShowMgPopup is 1 on enable, a tutorial is shown and
 * the flag is cleared, and the tutorial fades after the next snap finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class HorizontalScrollSnap : UIBehaviour, IEndDragHandler, IBeginDragHandler
{
	public ScrollRect scrollRect;
	public SnapDirection direction;
	public int itemCount;
	public float speed;
	public bool movingLeft;
	public bool movingRight;
	public float swipeThreshold = 4;
	public float swipeEval;
	public AnimationCurve curve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
	public ActionTutorial actionTutorial;

	int canShowMgPopup;

	private Vector3 dragStartPosition;

	void OnEnable ()
	{
		canShowMgPopup = ObscuredPrefs.GetInt("canShowMgPopup");
		if(canShowMgPopup == 1)
		{
			ShowTutorial();
		}
	}

	protected void Reset ()
	{
		if (scrollRect == null)
		{
			scrollRect = GetComponent<ScrollRect>();
		}
	}
	
	public void OnBeginDrag( PointerEventData eventData ) {

		StopCoroutine("SnapRect");
		dragStartPosition = Camera.main.ScreenToWorldPoint(eventData.position);
	}
	
	public void OnEndDrag (PointerEventData eventData)
	{
		
		eventData.delta = Camera.main.ScreenToWorldPoint(eventData.position) - dragStartPosition;
		
		// Started by name, so the next drag's StopCoroutine("SnapRect") stops it.
		StartCoroutine("SnapRect", eventData);
	}
	
	IEnumerator SnapRect(PointerEventData eventData)
	{
		if (scrollRect == null) 
		{
			throw new System.Exception("Scroll Rect can not be null");
		}
		if (itemCount == 0)
		{
			throw new System.Exception("Item count can not be zero");
		}
		float startNormal = (direction == SnapDirection.Horizontal) ? scrollRect.horizontalNormalizedPosition : scrollRect.verticalNormalizedPosition;
		// Stops are evenly spaced, so itemCount 5 gives delta 0.25 and stops at 0, 0.25, 0.5, 0.75
		// and 1.
		float delta = 1.0f / (itemCount - 1);
		
		Debug.Log (eventData.delta);
		Debug.Log (GetComponent<LevelMenuPosition>().myBackdrop.anchoredPosition);
		int target;
		// A drag left past swipeThreshold rounds up, a drag right rounds down, and a shorter drag
		// rounds to the nearest stop. For example, 0.6 / 0.25 = 2.4 gives 3, 2 or 2.
		if (eventData.delta.x < -swipeThreshold) 
		{
			target = Mathf.CeilToInt (startNormal / delta);
		} 
		else if (eventData.delta.x > swipeThreshold) 
		{
			target = Mathf.FloorToInt (startNormal / delta);
		} 
		else 
		{
			target = Mathf.RoundToInt (startNormal / delta);
		}
			
		if (target < 0)
			target = 0;
		if (target >= itemCount)
			target = itemCount - 1;
			
		float endNormal = delta * target;
		// Zero distance gives zero duration, and then timer reaches 1 on the first step.
		float duration = Mathf.Abs ((endNormal - startNormal) / speed);
		if (endNormal - startNormal < 0) 
		{
			movingLeft = true;
			movingRight = false;
		}
		else 
		{
			movingLeft = false;
			movingRight = true;
		}
		
		
		float timer = 0f;
		while (timer < 1f)
		{
			// Min caps timer at 1, so the last frame evaluates the curve at exactly 1.
			timer = Mathf.Min(1.0f, timer + (Time.deltaTime / duration));
			var value = Mathf.Lerp (startNormal, endNormal, curve.Evaluate (timer));
			swipeEval = curve.Evaluate(timer);
			if (direction == SnapDirection.Horizontal)
				scrollRect.horizontalNormalizedPosition = value;
			else
				scrollRect.verticalNormalizedPosition = value;
			yield return new WaitForEndOfFrame();
		}
		
		movingRight = false;
		movingLeft = false;

		DisableTutorial();
	}

	void ShowTutorial()
	{
		if(actionTutorial != null)
		{
			actionTutorial.OnSetActive();
			actionTutorial.CallbackEvent.AddListener(OnTutorialClosed);
			ObscuredPrefs.SetInt("canShowMgPopup", 0);
		}
	}

	void DisableTutorial()
	{
		if(actionTutorial != null)
		{
			actionTutorial.FadeOut();
		}
	}

	public void OnTutorialClosed()
	{
		canShowMgPopup = 0;
	}
}
