/*
 * Forwards a restore request to the game's in-app purchase manager.
 */
using UnityEngine;

public class RestoreForiOS : MonoBehaviour
{
    public void OnRestore()
    {
        GameManager.instance._inAppsManager.RestorePurchases();
    }
}
