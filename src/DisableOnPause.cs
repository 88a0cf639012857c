/*
 * Hides the assigned object on OnPause and shows it again on OnResume.
 */
using UnityEngine;

public class DisableOnPause : MonoBehaviour {

    public GameObject obj;

    public void OnPause()
    {
        obj.SetActive(false);
    }

    public void OnResume()
    {
        obj.SetActive(true);
    }

}
