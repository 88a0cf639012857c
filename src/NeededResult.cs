/*
 * Holds the platform values a level expects, in click order; GameManager_PA pairs each one by
 * index with a level prefab.
 */
using UnityEngine;

public class NeededResult : MonoBehaviour
{

    public int[] neededResult;

}
