/*
 * Grades the player's collected treat sequence on the win screen, then starts the happy meter.
 * When setIndicators runs, a coroutine waits a frame, builds one indicator per target slot from
 * type-keyed templates, and hands them to the pie controller. It then walks the target sequence
 * slot by slot, highlighting each pie slice and marking it correct, wrong order or missed against
 * what the player collected. Afterwards it reports the collected and in-order counts to the stats
 * and fills the meter half a second later. A single instance is kept, and later copies destroy
 * their GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class WinScreenPickup : MonoBehaviour
{

    public static WinScreenPickup Instance = null;
    public Transform pickupParent;
    [SerializeField] public WinScreenStats _winScreenStats;

    public Transform blackberryIndicator;
    public Transform blueberryIndicator;
    public Transform cherryIndicator;
    public Transform raspberryIndicator;
    public Transform strawberryIndicator;
    public Transform lollipopIndicator;
    public Transform bigLollipopIndicator;
    public Transform pinkCandyIndicator;
    public Transform redCandyIndicator;
    public Transform caramelIndicator;
    public Transform keyIndicator;
    public float speedForPieAnimation = 0.5f;
    public bool runTest;

    /// <summary>
    /// Counts the slots where the collected treat matches the target at the same position.
    /// </summary>
    private int orderFollowed;
    private int pickupsCount;

    /// <summary>
    /// Maps each treat type to the template transform cloned for its indicator, and is rebuilt on
    /// each grading run.
    /// </summary>
    Dictionary<SequentialPickup.Type, Transform> indicatorTemplates;
    Dictionary<SequentialPickup.Type, Transform> pickupObjects;

    public PUPieController pickUpPieController;

    private void Awake()
    {
        //Check if instance already exists
        if (Instance == null)
        {
            //if not, set instance to this
            Instance = this;
        }

        //If instance already exists and it's not this:
        else if (Instance != this)
        {
            //Then destroy this.This enforces our singleton pattern, meaning there can only ever be one instance of a WinScreenPickup.
            Destroy(gameObject);
        }
    }

    private void setValues()
    {   
       // A fresh dictionary is created on each call because serDefinations uses Add, which throws
       // on a key that is already present, so reusing the old map would fail on a second grading.
       indicatorTemplates = new Dictionary<SequentialPickup.Type, Transform>();
	   pickupObjects = new Dictionary<SequentialPickup.Type, Transform>();
        serDefinations();
        for (int i=0;i<PickupManager.Instance.targetSequence.Length;i++)
        {
			// The indexer throws KeyNotFoundException if a target type has no template registered
			// in serDefinations.
			Transform templateToBuild = indicatorTemplates[PickupManager.Instance.targetSequence[i]];
			GameObject indicator = Instantiate(templateToBuild).gameObject;

                if(pickUpPieController!=null)
                {
                    pickUpPieController.AddIndicator(indicator, i);
                }

		}
    }

    private void serDefinations()
    {
        pickupObjects = new Dictionary<SequentialPickup.Type, Transform>();
        indicatorTemplates.Add(SequentialPickup.Type.Blackberry, blackberryIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Blueberry, blueberryIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Cherry, cherryIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Raspberry, raspberryIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Strawberry, strawberryIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Lollipop, lollipopIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.BigLollipop, bigLollipopIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.PinkCandy, pinkCandyIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.RedCandy, redCandyIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Caramel, caramelIndicator);
		indicatorTemplates.Add(SequentialPickup.Type.Key, keyIndicator);
    }

    // Update is called once per frame
    void Update()
    {
        if(runTest)
        {
            runTest = false;
            setIndicators();
        }
    }
    /// <summary>
    /// Grades the pie slice by slice, then fills the meter (setIndicatorsRoutine ends with it).
    /// </summary>
    public void setIndicators()
    {
		StartCoroutine(setIndicatorsRoutine());
	}

    public IEnumerator setIndicatorsRoutine()
    {
            // The panel has just been shown: its slices' Start (SliceScale reads its RectTransform
            // there) runs first.
            yield return null;
            setValues();
            orderFollowed = 0;
            // Counts down from the whole sequence for every missed treat.
            pickupsCount = PickupManager.Instance.targetSequence.Length;
            
            // Slices are indexed by sequence position, so pickUpPieController.slices must hold at
            // least as many entries as targetSequence.
            for (int i = 0; i < PickupManager.Instance.targetSequence.Length; i++)
            {
                // The current slice is enlarged and the previous one shrunk, so only one slice
                // stands out as grading moves along; the last slice is shrunk after the loop.
                pickUpPieController.slices[i].GetComponent<SliceScale>().scaleMeUpWinScreen();

                if(i>0)
                {
                    pickUpPieController.slices[i-1].GetComponent<SliceScale>().scaleMeDownWinScreen();
                }
                 
                // The third child of each slice carries the WinScreenPickupIndicator that displays
                // the grade.
                pickUpPieController.slices[i].transform.GetChild(2).gameObject.SetActive(true);
                
                // The player collected fewer treats than this slot's index. A treat collected
                // elsewhere in the sequence counts as wrong order and keeps the pickup count,
                // while one never collected is missed and lowers it.
                if (PickupManager.Instance.currentSequence.Count <= i)
                {
                    //Player Missed This pickup
                    if (PickupManager.Instance.currentSequence.Contains(PickupManager.Instance.targetSequence[i]))
                    {
                        pickUpPieController.slices[i].transform.GetChild(2).GetComponent<WinScreenPickupIndicator>().WrongOrder(pickUpPieController.slices[i].GetComponent<WinScreenPieIndicators>());
                        pickUpPieController.slices[i].GetComponent<PUContainer>().changeToGray = true;
                        
                    }
                    else
                    {
                        pickUpPieController.slices[i].transform.GetChild(2).GetComponent<WinScreenPickupIndicator>().setMissed(pickUpPieController.slices[i].GetComponent<WinScreenPieIndicators>());
                        pickUpPieController.slices[i].GetComponent<PUContainer>().changeToGray = true;
                        pickupsCount--;
                    }
                    
                }
                else if (PickupManager.Instance.currentSequence[i] == PickupManager.Instance.targetSequence[i])
                {
                    // Same type at the same position gives a gold slice and one more in-order
                    // treat.
                    pickUpPieController.slices[i].transform.GetChild(2).GetComponent<WinScreenPickupIndicator>().correctPickup(pickUpPieController.slices[i].GetComponent<WinScreenPieIndicators>());
                    pickUpPieController.slices[i].GetComponent<PUContainer>().changeToGold = true;
                    orderFollowed++;
                }
                else if (PickupManager.Instance.currentSequence.Contains(PickupManager.Instance.targetSequence[i]))
                {
                    // Collected, but at another position: the slice is grayed as wrong order and
                    // still counted as picked up.
                    pickUpPieController.slices[i].transform.GetChild(2).GetComponent<WinScreenPickupIndicator>().WrongOrder(pickUpPieController.slices[i].GetComponent<WinScreenPieIndicators>());
                    pickUpPieController.slices[i].GetComponent<PUContainer>().changeToGray = true;
                }
                else
                {
                    // Never collected at all: the slice is grayed and the treat is removed from
                    // the pickup count.
                    pickUpPieController.slices[i].transform.GetChild(2).GetComponent<WinScreenPickupIndicator>().setMissed(pickUpPieController.slices[i].GetComponent<WinScreenPieIndicators>());
                    pickUpPieController.slices[i].GetComponent<PUContainer>().changeToGray = true;
                    pickupsCount--;
                }

                // Each slot is held for speedForPieAnimation seconds before the next is graded.
                yield return new WaitForSeconds(speedForPieAnimation);
            }
            pickUpPieController.slices[PickupManager.Instance.targetSequence.Length-1].GetComponent<SliceScale>().scaleMeDownWinScreen();
            // Example: target Cherry, Key, Lollipop with collected Key, Cherry gives wrong order,
            // wrong order, then missed, so the stats read 2/3 picked up and 0/3 in order.
            _winScreenStats.setPickupsCount(getPickupCount());
            _winScreenStats.setOrderFollowed(orderFollowed + "/" + PickupManager.Instance.targetSequence.Length);
            // Invoke finds startFillingBar by name, so renaming that method breaks the delayed
            // meter fill.
            Invoke("startFillingBar", 0.5f);
    }

    void startFillingBar()
    {
        _winScreenStats.startAnimatingHappyMeter();
    }

    public int getCurrentOrderCount()
    {
        return orderFollowed;
    }

    public string getPickupCount()
    {
        return pickupsCount + "/" + PickupManager.Instance.targetSequence.Length ;
    }

    public bool getOrderCount()
    {
        // True when every collected treat matched its target slot; the comparison is against the
        // collected count, not the target length.
        if(orderFollowed == PickupManager.Instance.currentSequence.Count)
            return true;
        else
            return false;
    }
}
