using UnityEngine;

public class ReachGoalScript : MonoBehaviour
{
    public GameObject[] disableListAtLevelEnd;
    // Use this for initialization


    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// This runs for any collider entering, so the listed objects are hidden even when the collider
    /// is not the player.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)

    {

        if (other.gameObject.tag == "Player")
        {
            GameState.Instance.setPlaterformLevelEnd();

        }

        for (int i = 0; i < disableListAtLevelEnd.Length; i++)
        {

            disableListAtLevelEnd[i].gameObject.SetActive(false);

        }



    }

}
