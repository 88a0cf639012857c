using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows only the pickup objects whose type the player collected at least once.
/// </summary>
public class WinScreenPickupsActivator : MonoBehaviour
{

    public PickupType[] pickups;

    // Start is called before the first frame update
    void Start()
    {
        SetPickups();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetPickups()
    {
        for(int i=0;i<pickups.Length;i++)
        {
            if(PickupManager.Instance.currentSequence.Contains(pickups[i].mytpe))
            {
                // Objects are only turned on here, never off, so ones active in the scene stay
                // visible.
                pickups[i].gameObject.SetActive(true);
            }
        }
    }
}
