using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marks a results-screen object with the pickup type it stands for.
/// </summary>
public class PickupType : MonoBehaviour
{
    public SequentialPickup.Type mytpe;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
