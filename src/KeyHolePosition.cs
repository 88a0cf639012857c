/*
 * Moves this keyhole to a random height between two limits, at least minDistance from its old
 * height. A click sends AttemptOpen to the key only during active play with no tutorial and no
 * pause.
 */
using UnityEngine;

public class KeyHolePosition : MonoBehaviour {

    public Transform topLimit;
    public Transform bottomLimit;
    public GameObject key;
    public float minDistance = 3;

    void GenerateKeyholePosition()
    {
        Vector3 target = transform.position;
        float h;
        do
        {
            target.y = Random.Range(bottomLimit.position.y, topLimit.position.y);
            h = target.y;
        }
		while (Mathf.Abs(h - transform.position.y) < minDistance);
         
        transform.position = target;
    }


	void OnMouseDown()
	{
        if (GameManager_OD.instance.isGameActive && GameManager_OD.instance.isTutorialOn == false && GameManager_OD.instance.myUIManagerPauseMenu.isGamePaused == false)
        {
            key.SendMessage("AttemptOpen");
        }
	}

}
