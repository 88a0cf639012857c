/*
 * Steps a caged-animals tutorial through its arrows. Once the key is taken it swaps the key arrow
 * for the cage arrow, and once the animal count reaches one it hides the cage arrow.
 */
using UnityEngine;

public class TutCagedAnimals05 : MonoBehaviour
{
    public TutorialManager myTutorialManager;
    public GameState myGameState;

    public GameObject keyArrow;
    public GameObject cageArrow;
    public bool isChainingActive = false;
    public bool isChainingActive2 = false;
    // Use this for initialization
    void Start()
    {
        isChainingActive = false;
        isChainingActive2 = false;

        myTutorialManager = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
        myGameState = FindObjectOfType(typeof(GameState)) as GameState;
    }

    // Update is called once per frame
    void Update()
    {
        // Each flag makes its step run once, since Update polls the game state every frame.
        if (myGameState.gotKey == true && isChainingActive == false)
        {
            keyArrow.SetActive(false);
            cageArrow.SetActive(true);
            isChainingActive = true;
        }
        if (myGameState.AnimalsCount == 1 && isChainingActive2 == false)
        {
            cageArrow.SetActive(false);
            isChainingActive2 = true;
        }
    }
}
