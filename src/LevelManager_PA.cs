/*
 * Marks the root of a spawned level so GameManager_PA can find it and destroy the whole level
 * before spawning the next one.
 */
using UnityEngine;

public class LevelManager_PA : MonoBehaviour
{

    public void SelfDestory()
    {
        Destroy(gameObject);
    }
}
