using UnityEngine;

public class PrintOnCompleteSequence2 : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Receives the sequence-completed message; the empty body does nothing.
    /// </summary>
    void OnPickupSequenceCompleted()
    {
    }
}
