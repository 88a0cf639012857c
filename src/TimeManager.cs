/*
 * Tracks two timestamps saved in PlayerPrefs, one for the life refill and one for a come-back
 * reward, and opens a reward panel when enough time has passed. Times are stored as
 * DateTime.ToBinary numbers in strings and read back with FromBinary. The refill check in GetStamp
 * acts only while the shouldAddLife flag is 1. The come-back check runs once per foreground
 * session; pausing or quitting resets it and saves the reward timestamp.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour
{
    // Use this for initialization
    private DateTime currentDate;
    private DateTime oldDate;
    /// <summary>
    /// Limits checkComeBackReward to one run per session; a pause or quit clears it.
    /// </summary>
    private bool isRewarded;
    public GameObject rewardsPanel;
    /// <summary>
    /// Minutes of elapsed time needed for a refill and for a come-back reward.
    /// </summary>
    public float refillMinutesPerOneLife = 24f, refillMinutesPerReward = 24f;
   



    void Start()
    {
        
        checkComeBackReward();


    }


    void OnApplicationPause(bool pauseStatus)
    {

        if (!pauseStatus)
        {
            GetStamp();
            checkComeBackReward();
           

        }
        else
        {
            isRewarded = false;
            GameManager.instance.lifeTimer.SaveDateNow();
        }

    }



    void GetStamp()
    {

        currentDate = System.DateTime.Now;

        long temp = Convert.ToInt64(getTime);
        DateTime oldDate = DateTime.FromBinary(temp);

        TimeSpan difference = currentDate - oldDate;


        // Either threshold triggers a refill: saved at 10:00 and checked at 10:30, 30 minutes is
        // at least 24, so it fires.
        if (difference.TotalMinutes >= refillMinutesPerOneLife || difference.TotalHours >= 1)
        {

            // Players with ads unlocked get no timed refill, and the flag stays 1.
            if (shouldAddLife == 1 && AdsManager.isAdUnlock == 0)
            {

                shouldAddLife = 0;

                Debug.Log("Time Completed for Refill.... Refilling Now");

                TriggerBunniesFromTime();

                Debug.Log("Added-TimeManager");






            }

        }
    }

    void checkComeBackReward()
    {


        if (isRewarded || AdsManager.isAdUnlock == 1)
        {

            return;
        }

        isRewarded = true;

        currentDate = System.DateTime.Now;

        long temp = Convert.ToInt64(getTimeReward);
        DateTime oldDate = DateTime.FromBinary(temp);

        TimeSpan difference = currentDate.Subtract(oldDate);
        Debug.Log("Diffrence::" + difference);
        // With 24 minutes configured, the 12-hour test matters only if the minutes setting is
        // raised above 720.
        if (difference.TotalMinutes >= refillMinutesPerReward || difference.TotalHours >= 12)
        {

            TriggerBunniesFromTime();

        }


    }


    public void TriggerBunniesFromTime()
    {


        GameObject rewardPanelInst = Instantiate(rewardsPanel) as GameObject;
        rewardPanelInst.GetComponent<RewardPanel>().OnDailyReward();


    }

    public void SaveDate()
    {

        // GetStamp right after saving sees almost no elapsed time, so it does not refill at that
        // point.
        PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());

        GetStamp();

    }

    public void SaveDateNow()
    {

        PlayerPrefs.SetString("sysStringReward", System.DateTime.Now.ToBinary().ToString());

    }




    //Called when app is closed with focus
    void OnApplicationQuit()
    {
        //to reduce the time diffrece that player is out of the game .. closed app .. but next time it comes into focus.. so check diffrence between 
        //current time and last save
        isRewarded = false;
        GameManager.instance.lifeTimer.SaveDateNow();

    }


    public void getRemainingTime()
    {


    }



   

    public String getTime
    {
        get
        {

            // With no saved value the default is now, so elapsed time is near zero and nothing
            // fires.
            return PlayerPrefs.GetString("sysString", System.DateTime.Now.ToBinary().ToString());
        }

        set
        {
            PlayerPrefs.SetString("sysString", value);
        }
    }

    public String getTimeReward
    {
        get
        {

            return PlayerPrefs.GetString("sysStringReward", System.DateTime.Now.ToBinary().ToString());
        }

        set
        {
            PlayerPrefs.SetString("sysStringReward", value);
        }
    }

    public float getLastMinutes
    {
        get
        {

            return PlayerPrefs.GetFloat("sysMinute", 3);
        }

        set
        {
            PlayerPrefs.SetFloat("sysMinute", value);
        }
    }

    public float getLastSeconds
    {
        get
        {

            return PlayerPrefs.GetFloat("sysSecond", 60);
        }

        set
        {
            PlayerPrefs.SetFloat("sysSecond", value);
        }
    }

    public Int32 shouldAddLife
    {
        get
        {

            // 1 means a refill is pending and 0 means none; the default is 0.
            return PlayerPrefs.GetInt("shouldAdd", 0);
        }

        set
        {
            PlayerPrefs.SetInt("shouldAdd", value);
        }
    }
}
