/*
 * Drives a hat-head animation. A pop trigger fires at once and then every ten seconds, and each
 * frame a bool mirrors whether the scene's Spawner has any bunnies left.
 */
using UnityEngine;

public class BunnyHatHead : MonoBehaviour {

	public Spawner myHatSpawner;
	public GameObject myBunnyFace;
	public bool isNoMoreBunnies;
	public Animator bunnyHeadHatAnim;

	// Use this for initialization
	void Start () {
		myHatSpawner = FindObjectOfType (typeof(Spawner)) as Spawner;
		InvokeRepeating ("StartHeadAnimation", 0, 10);

	}

	// Update is called once per frame
	void Update () {
        // A count of zero or a negative count both count as empty.
        if (myHatSpawner.bunniesAvailable <= 0)
        {
            isNoMoreBunnies = true;
            if (isNoMoreBunnies)
            {
                bunnyHeadHatAnim.SetBool("NoMoreBunnies", true);

            }
        }
        else
        {
            isNoMoreBunnies = false;
            if (!isNoMoreBunnies)
            {
                bunnyHeadHatAnim.SetBool("NoMoreBunnies", false);
            }
        }
    }

	public void StartHeadAnimation () {
		bunnyHeadHatAnim.SetTrigger ("BunnyHeadPop");
	}
}
