/*
 * Keeps the four map locations (circus, city, forest, farm) animating while idle, and resizes
 * their masks when MapMovementManager asks. At Start it reads movementRef.currentScene and takes
 * one of two paths. On the sprite path it scales the current and next location parents up once,
 * then starts endless left-right swings on every sprite mask. On the UI Image path it starts a
 * scale pulse on the same locations, which re-arms itself through a director callback for each
 * location. ShrinkMaskSize starts a per-frame coroutine that grows or shrinks a mask and its
 * backdrop together, with progress held in one shared field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
#pragma warning disable 0219, 0414, 0649

public class MapIdleManager : MonoBehaviour {

	[Header("Location Movement Tweens")]
	public MapMovementManager movementRef;

	[Header("UI Images")]
	public Image circus;					//Circus Image
	public Image city;						//City Image
	public Image forest;					//Forest Image
	public Image farm;						//Farm Image
	public Image circusMask;				//Circus Mask
	public Image cityMask;					//City Mask
	public Image forestMask;				//Forest Mask
	public Image farmMask;					//Farm Mask

	[Header("Sprites")]
	public bool isUsingSprites;
	public GameObject s_circus;				//Circus Image
	public GameObject s_city;				//City Image
	public GameObject s_forest;				//Forest Image
	public GameObject s_farm;				//Farm Image
	public GameObject s_circusParent;
	public GameObject s_cityParent;
	public GameObject s_forestParent;
	public GameObject s_farmParent;
	public SpriteMask s_circusMask;		    //Circus Mask
	public SpriteMask s_cityMask;			//City Mask
	public SpriteMask s_forestMask;			//Forest Mask
	public SpriteMask s_farmMask;			//Farm Mask

	/// <summary>
	/// Ease applied to every mask and image scale tween on the UI Image path.
	/// </summary>
	public LeanTweenType locationIdling;	//Translation Type

	public   Image circBg;
	public   Image citBg;	
	public   Image forBg;
	public   Image faBg;
	/// <summary>
	/// Added to LerpSize's progress per second, so a resize takes 1 / focusLerpSpeed seconds; at 2
	/// it takes about half a second. At 0 or below the resize coroutine never ends.
	/// </summary>
	public float focusLerpSpeed;




	[Header("Location variables")]
	public  float nextTargetMulti = 1.5f; 	//This Value takes the next burrough target and re sizes it
	public  float scaleTime = 0.4f;			//The fime it takes to enlgare and shrink
	public  float rotateTime = 0.8f;		//The time it takes to tilt from left and right
	public  float scaleDown = .95f;			//the normal size of the locaiton
	public  float leftRotation = -2f;		//The normal rotation from left to right
	public  float rightRotation = 2f;		//The normlal rotation from left to right

	/// <summary>
	/// Each flag picks its director's next pass: false runs another scale-down pass, true runs a
	/// scale-up pass. The first pass is always a scale-down, so circus, city and forest go down,
	/// down, up, down, up, while the farm, starting true, goes down, up, down.
	/// </summary>
	private bool circGoingUp;	   			//Handles the increase/decrease of loop for cirucs
	private bool cityGoingUp;	   			//Handles the increase/decrease of loop for city
	private bool foreGoingUp;	   			//Handles the increase/decrease of loop for forest
	private bool farmGoingUp = true;        //Handles the increase/decrease of loop for Farm

	/// <summary>
	/// Uniform target scale for the sprite path's one-off scale-up in EnterIdleSpriteTweens.
	/// </summary>
	private float scaleUpNum = 1.2f;		//scaling from small to large
	private float noralScale = 1f;			//normal scale

	private bool circGoingLeft;
	private bool cirtGoingLeft;
	private bool foreGoingLeft;
	private bool farmGoingLeft;

	/// <summary>
	/// Direction of each sprite mask's next swing: true sends it to +20 degrees, false to -20; all
	/// start true.
	/// </summary>
	private bool isCircLeft = true;
	private bool isTownLeft = true;
	private bool isForestLeft = true;
	private bool isFarmLeft = true;

	public float zRot;
	/// <summary>
	/// Progress from 0 to 1 of LerpSize, one field for every mask. ShrinkMaskSize resets it, which
	/// restarts the progress of any resize still running. Two coroutines running at once both add
	/// to it each frame, and each stops when it reaches 1.
	/// </summary>
	private float lerpamount;


//-------------------------------------------------------------------
	void Start () {
        //Set idle state
        if (isUsingSprites)
        {
            EnterIdleSpriteTweens();
        }
        else
        {
            EnterIdleTweens();
        }

    }

    void EnterIdleSpriteTweens()
    {
        // The scene tests pick the current location and the one after it. At CircusComplete the
        // circus and city parents scale up, at CityComplete the city and forest, at ForestComplete
        // the forest and farm, and at FarmComplete only the farm.
        if (movementRef.currentScene == MapMovementManager.transition.CircusComplete) 
        {
            ObjectScaleTween(new Vector3(scaleUpNum, scaleUpNum, scaleUpNum), s_circusParent.transform.localScale, 1f, s_circusParent);
        }
        if(movementRef.currentScene == MapMovementManager.transition.CircusComplete || 
			movementRef.currentScene == MapMovementManager.transition.CityComplete) 
        {
            ObjectScaleTween(new Vector3(scaleUpNum, scaleUpNum, scaleUpNum), s_cityParent.transform.localScale, 1f, s_cityParent);
        }
        if(movementRef.currentScene == MapMovementManager.transition.CityComplete || 
			movementRef.currentScene == MapMovementManager.transition.ForestComplete)
        {
            ObjectScaleTween(new Vector3(scaleUpNum, scaleUpNum, scaleUpNum), s_forestParent.transform.localScale, 1f, s_forestParent);
        }
        if (movementRef.currentScene == MapMovementManager.transition.ForestComplete || 
			movementRef.currentScene == MapMovementManager.transition.FarmComplete) 
        {
            ObjectScaleTween(new Vector3(scaleUpNum, scaleUpNum, scaleUpNum), s_farmParent.transform.localScale, 1f, s_farmParent);
        }

        // The swings start on all four masks whatever the scene, and each re-arms itself for as
        // long as its tweens run.
        RotateCirSprite();
        RotateForestSprite();
        RotateTownSprite();
        RotateFarmSprite();
    }

    /// <summary>
    /// Snaps obj to scaleStart, then tweens it to scaleTarg over time seconds. The callers pass the
    /// object's own current scale, so the tween runs from where it already is.
    /// </summary>
    void ObjectScaleTween(Vector3 scaleTarg, Vector3 scaleStart, float time, GameObject obj)
    {
        obj.transform.localScale = scaleStart;
        LeanTween.scale(obj, scaleTarg, time);
    }

    /// <summary>
    /// Swings the circus mask to +20 or -20 degrees on z over 3 s and calls itself again on
    /// completion, so it rocks back and forth without end. The flag is flipped after the tween is
    /// queued, so the next call goes the other way. The town, forest and farm versions below do the
    /// same on their own masks and flags.
    /// </summary>
    void RotateCirSprite()
    {
        if (isCircLeft)
        {
            LeanTween.rotateZ(s_circusMask.gameObject, 20f, 3f).setOnComplete(RotateCirSprite);
            isCircLeft = false;
        }
        else
        {
            LeanTween.rotateZ(s_circusMask.gameObject, -20f, 3f).setOnComplete(RotateCirSprite);
            isCircLeft = true;
        }
    }

    void RotateTownSprite()
    {
        if (isTownLeft)
        {
            LeanTween.rotateZ(s_cityMask.gameObject, 20f, 3f).setOnComplete(RotateTownSprite);
            isTownLeft = false;
        }
        else
        {
            LeanTween.rotateZ(s_cityMask.gameObject, -20f, 3f).setOnComplete(RotateTownSprite);
            isTownLeft = true;
        }
    }

    void RotateForestSprite()
    {
        if (isForestLeft)
        {
            LeanTween.rotateZ(s_forestMask.gameObject, 20f, 3f).setOnComplete(RotateForestSprite);
            isForestLeft = false;
        }
        else
        {
            LeanTween.rotateZ(s_forestMask.gameObject, -20f, 3f).setOnComplete(RotateForestSprite);
            isForestLeft = true;
        }
    }

    void RotateFarmSprite()
    {
        if (isFarmLeft)
        {
            LeanTween.rotateZ(s_farmMask.gameObject, 20f, 3f).setOnComplete(RotateFarmSprite);
            isFarmLeft = false;
        }
        else
        {
            LeanTween.rotateZ(s_farmMask.gameObject, -20f, 3f).setOnComplete(RotateFarmSprite);
            isFarmLeft = true;
        }
    }

    /// <summary>
    /// Starts the UI pulse on the current location and the next one, using the same scene pairing
    /// as the sprite path. Each pulse then keeps going through LocationScaleDown, LocationScaleUp
    /// and its director.
    /// </summary>
    void EnterIdleTweens () {
		if (movementRef.currentScene == MapMovementManager.transition.CircusComplete) {
			LocationScaleDown (circusMask, circus, (int)MapMovementManager.transition.CircusComplete);
		}
		if(movementRef.currentScene == MapMovementManager.transition.CircusComplete || movementRef.currentScene == MapMovementManager.transition.CityComplete) {
			LocationScaleDown (cityMask, city, (int)MapMovementManager.transition.CityComplete);
		}
		if(movementRef.currentScene == MapMovementManager.transition.CityComplete || movementRef.currentScene == MapMovementManager.transition.ForestComplete) {
			LocationScaleDown (forestMask, forest, (int)MapMovementManager.transition.ForestComplete);
		}
		if(movementRef.currentScene == MapMovementManager.transition.ForestComplete || movementRef.currentScene == MapMovementManager.transition.FarmComplete){
			LocationScaleDown (farmMask, farm, (int)MapMovementManager.transition.FarmComplete);
		}
	}


	/// <summary>
	/// Called when a circus mask tween completes. It picks down or up from circGoingUp, then flips
	/// the flag so passes alternate. The city, forest and farm directors below follow the same
	/// pattern.
	/// </summary>
	void CircusScaleDirector(){
		if (circGoingUp) {
			LocationScaleUp (circusMask, circus, (int)MapMovementManager.transition.CircusComplete);
			circGoingUp = !circGoingUp;
		} else {
			LocationScaleDown (circusMask, circus, (int)MapMovementManager.transition.CircusComplete);
			circGoingUp = !circGoingUp;
		}
	}
	
	void CityScaleDirector(){
		if (cityGoingUp) {
			LocationScaleUp (cityMask, city, (int)MapMovementManager.transition.CityComplete);
			cityGoingUp = !cityGoingUp;
		} else {
			LocationScaleDown (cityMask, city, (int)MapMovementManager.transition.CityComplete);
			cityGoingUp = !cityGoingUp;
		}
	}
	
	void ForestScaleDirector(){
		if (foreGoingUp) {
			LocationScaleUp (forestMask, forest, (int)MapMovementManager.transition.ForestComplete);
			foreGoingUp = !foreGoingUp;
		} else {
			LocationScaleDown (forestMask, forest, (int)MapMovementManager.transition.ForestComplete);
			foreGoingUp = !foreGoingUp;
		}
	}
	
	void FarmScaleDirector(){
		if (farmGoingUp) {
			LocationScaleUp (farmMask, farm, (int)MapMovementManager.transition.FarmComplete);
			farmGoingUp = !farmGoingUp;
		} else {
			LocationScaleDown (farmMask, farm, (int)MapMovementManager.transition.FarmComplete);
			farmGoingUp = !farmGoingUp;
		}
	}

	/// <summary>
	/// Targets the image at 1 and the mask at scaleDown, raised by nextTargetMulti when typeId is
	/// the current scene. With the defaults, the current location's mask goes to 0.95 * 1.5 = 1.425
	/// and any other mask to 0.95, over scaleTime seconds.
	/// </summary>
	void LocationScaleDown(Image mask, Image image, int typeId){
		float imageScaleTarget = noralScale;
		float maskScaleTarget = scaleDown;
		if ((int)movementRef.currentScene == typeId) {
			maskScaleTarget = scaleDown * nextTargetMulti;	
		}

		// Only the mask tween gets the completion callback, looked up again by id through
		// LeanTween.descr. The image tween runs alongside it with the same duration and ease.
		int scaleId = LeanTween.scale(mask.rectTransform, new Vector3(maskScaleTarget,maskScaleTarget,0f), scaleTime).setEase(locationIdling).id;
		LTDescr descr = LeanTween.descr(scaleId);
		LeanTween.scale(image.rectTransform, new Vector3(imageScaleTarget,imageScaleTarget,0f), scaleTime).setEase(locationIdling);

		// typeId is the enum value cast to int, and it picks which director re-arms the loop. A
		// value matching none of the four ends the pulse after this pass.
		if (typeId == (int)MapMovementManager.transition.CircusComplete) {
			descr.setOnComplete(CircusScaleDirector);
		} else if (typeId == (int)MapMovementManager.transition.CityComplete) {
			descr.setOnComplete(CityScaleDirector);
		} else if (typeId == (int)MapMovementManager.transition.ForestComplete) {
			descr.setOnComplete(ForestScaleDirector);
		} else if (typeId == (int)MapMovementManager.transition.FarmComplete) {
			descr.setOnComplete(FarmScaleDirector);
		}
	}
	
	/// <summary>
	/// Computes the same target as LocationScaleDown but applies it to the image, while the mask
	/// tweens to 1. At the current scene with the defaults, the image goes to 1.425 and the mask to
	/// 1.
	/// </summary>
	void LocationScaleUp(Image mask, Image image, int typeId){
		float maskScaleTarget = scaleDown;
		float imageScaleTarget = noralScale;
		if ((int)movementRef.currentScene == typeId) {
			maskScaleTarget *= nextTargetMulti;
		}
		
		int scaleId = LeanTween.scale(mask.rectTransform, new Vector3(imageScaleTarget, imageScaleTarget, 1f), scaleTime).setEase(locationIdling).id;
		LTDescr descr = LeanTween.descr(scaleId);
		LeanTween.scale(image.rectTransform, new Vector3(maskScaleTarget,maskScaleTarget, 1f), scaleTime).setEase(locationIdling);

		if (typeId == (int)MapMovementManager.transition.CircusComplete) {
			descr.setOnComplete(CircusScaleDirector);
		} else if (typeId == (int)MapMovementManager.transition.CityComplete) {
			descr.setOnComplete(CityScaleDirector);
		} else if (typeId == (int)MapMovementManager.transition.ForestComplete) {
			descr.setOnComplete(ForestScaleDirector);
		} else if (typeId == (int)MapMovementManager.transition.FarmComplete) {
			descr.setOnComplete(FarmScaleDirector);
		}
	}

	void Update () {
	}

	/// <summary>
	/// Resizes one location's mask and its backdrop: dir above 0 heads for 500 by 500, anything
	/// else for 350 by 350. A typeId matching none of the four starts nothing, though lerpamount is
	/// still reset.
	/// </summary>
	public void ShrinkMaskSize(int typeId,float dir){
		lerpamount = 0;
		if (typeId == (int)MapMovementManager.transition.CircusComplete) {
			StartCoroutine (LerpSize(dir, circusMask, circBg));
		} else if (typeId == (int)MapMovementManager.transition.CityComplete) {
			StartCoroutine (LerpSize(dir, cityMask, citBg));
		} else if (typeId == (int)MapMovementManager.transition.ForestComplete) {
			StartCoroutine (LerpSize(dir, forestMask, forBg));
		} else if (typeId == (int)MapMovementManager.transition.FarmComplete) {
			StartCoroutine (LerpSize(dir, farmMask, faBg));
		}
	}
	
	/// <summary>
	/// Each frame lerps the current size toward the target by lerpamount. lerpamount starts at 0
	/// and grows by deltaTime * focusLerpSpeed, so the first frame leaves the size unchanged and
	/// later frames close a growing share of the gap. The backdrop copies the mask's size every
	/// frame. Example: focusLerpSpeed 1 at 60 fps runs about 60 frames, one second.
	/// </summary>
	IEnumerator LerpSize(float dirMod, Image mask, Image bg){
		Vector2 rectBounds = mask.rectTransform.sizeDelta;
		while (lerpamount < 1) {
			if(dirMod > 0 ){
				rectBounds = Vector2.Lerp (rectBounds, (new Vector2 (500f, 500f)), lerpamount);
				lerpamount += Time.deltaTime * focusLerpSpeed;
				mask.rectTransform.sizeDelta = rectBounds;
				bg.rectTransform.sizeDelta = rectBounds ;		
			}else{
				rectBounds = Vector2.Lerp (rectBounds, (new Vector2 (350f, 350f)), lerpamount);
				lerpamount += Time.deltaTime * focusLerpSpeed;
				mask.rectTransform.sizeDelta = rectBounds;
				bg.rectTransform.sizeDelta = rectBounds ;
			}	
			yield return null;
		}
	
	}
}
