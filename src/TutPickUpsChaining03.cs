/*
 * Turns on the flashing sweets hint once the game state's treat count is exactly four, with a flag
 * so the hint is enabled only once.
 */
using UnityEngine;

public class TutPickUpsChaining03 : MonoBehaviour
{
    public TutorialManager myTutorialManager;
    public GameState myGameState;

    public GameObject flashingSweets;
    public bool isChainingActive;
    // Use this for initialization
    void Start()
    {
        isChainingActive = false;

        myTutorialManager = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
        myGameState = FindObjectOfType(typeof(GameState)) as GameState;
    }

    // Update is called once per frame
    void Update()
    {
        // The test is an exact match, so a count that jumps past four never shows the hint.
        if (myGameState.TreatsCount == 4 && isChainingActive == false)
        {
            ShowChaining();
            isChainingActive = true;
        }
    }
    void ShowChaining()
    {
        flashingSweets.SetActive(true);
    }
}
