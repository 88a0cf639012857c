/*
 * Returns a random integer from beginRange up to but not including endRange, drawing again until
 * it differs from the last one or two stored results. The stored results and a call counter live
 * in ObscuredPrefs, so they persist between runs and are shared by every caller whatever range it
 * uses. Calls take turns writing their result to slot one and slot two.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdvancedRandom : MonoBehaviour
{
    public static int Range(int beginRange, int endRange)
    {
        int randomCount = ObscuredPrefs.GetInt("PREVIOUSRANDOMNUMBERCOUNT", 0);
        // The counter cycles 1, 2, 1, 2, because a stored 2 is reset to 0 before it is
        // incremented.
        if (randomCount == 2) { randomCount = 0; }
        ObscuredPrefs.SetInt("PREVIOUSRANDOMNUMBERCOUNT", randomCount + 1);
        randomCount = ObscuredPrefs.GetInt("PREVIOUSRANDOMNUMBERCOUNT", 0);


        int PreviousNumberOne = ObscuredPrefs.GetInt("PREVIOUSRANDOMNUMBERONE", -1);
        int PreviousNumberTwo = ObscuredPrefs.GetInt("PREVIOUSRANDOMNUMBERTWO", -1);

        int myRandomNumber = -1;

        myRandomNumber = Random.Range(beginRange, endRange);
        // A range of one value has nothing to avoid; with two values only slot one is avoided, so
        // they alternate.
        if (endRange - beginRange < 2) { }
        else if (endRange - beginRange < 3) { while (myRandomNumber == PreviousNumberOne) { myRandomNumber = Random.Range(beginRange, endRange); } }
        else { while (myRandomNumber == PreviousNumberOne || myRandomNumber == PreviousNumberTwo ) { myRandomNumber = Random.Range(beginRange, endRange); } }

        if (randomCount == 1)
        {
            ObscuredPrefs.SetInt("PREVIOUSRANDOMNUMBERONE", myRandomNumber);
        }

        if (randomCount == 2)
        {
            ObscuredPrefs.SetInt("PREVIOUSRANDOMNUMBERTWO", myRandomNumber);
        }

        return myRandomNumber;
    }

}
