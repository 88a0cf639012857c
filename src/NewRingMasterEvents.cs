/*
 * Receives MirrorScreen and FlipScreen by message and reflects each platform through the origin.
 * If sPlatforms is empty, a call fills it with the active objects tagged Ground, and later calls
 * reuse that set. Mirroring negates x and turns each platform half a turn about y. Flipping
 * negates y, turns it half a turn about x and swaps sorting order between 0 and 2, leaving other
 * orders alone.
 */
using UnityEngine;

public class NewRingMasterEvents : MonoBehaviour
{
    public GameObject[] sPlatforms;

    void MirrorScreen()
    {
        if (sPlatforms.Length == 0)
        {
            sPlatforms = GameObject.FindGameObjectsWithTag("Ground");
        }
        for (int i = 0; i < sPlatforms.Length; i++)
        {
            Quaternion rot = sPlatforms[i].transform.rotation;
            // Half a turn about y; the next mirror turns it back.
            rot = Quaternion.Euler(0f, 180f, 0f) * rot;

            Vector3 pos = sPlatforms[i].transform.position;
            // Example: a platform at x 5 moves to x -5, and the next mirror brings it back.
            pos.x = pos.x * -1;

            sPlatforms[i].transform.SetPositionAndRotation(pos, rot);
        }
    }

    void FlipScreen()
    {
        if (sPlatforms.Length == 0)
        {
            sPlatforms = GameObject.FindGameObjectsWithTag("Ground");
        }
        for (int i = 0; i < sPlatforms.Length; i++)
        {
            Quaternion rot = sPlatforms[i].transform.rotation;
            // Half a turn about x; the next flip turns it back.
            rot = Quaternion.Euler(180f, 0f, 0f) * rot;

            Vector3 pos = sPlatforms[i].transform.position;
            pos.y = pos.y * -1;

            // Each platform needs a SpriteRenderer here.
            SpriteRenderer sRend = sPlatforms[i].GetComponent<SpriteRenderer>();

            sPlatforms[i].transform.SetPositionAndRotation(pos, rot);

            if (sRend.sortingOrder == 0)
            {
                sRend.sortingOrder = 2;
            } 
            else if (sRend.sortingOrder == 2)
            {
                sRend.sortingOrder = 0;
            }
        }
    }
}
