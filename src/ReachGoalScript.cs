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
    /// Only the player ends the level and hides the listed objects.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)

    {

        if (other.gameObject.tag == "Player")
        {
            GameState.Instance.setPlaterformLevelEnd();

            for (int i = 0; i < disableListAtLevelEnd.Length; i++)
            {

                disableListAtLevelEnd[i].gameObject.SetActive(false);

            }
        }



    }

}
