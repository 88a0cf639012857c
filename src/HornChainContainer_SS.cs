/*
 * Holds the horn sequence as horn indices in play order, with zero marking unused slots.
 */
using UnityEngine;

public class HornChainContainer_SS : MonoBehaviour
{

    public int[] hornChainContainer;

}
