/*
 * Fires an animator trigger for each caught pickup, using a trigger name set for each pickup type.
 */
using UnityEngine;

public class TriggerAnimationOnPickup : MonoBehaviour {

    public string objectName;

    /// <summary>
    /// Each field holds the name of an animator trigger for the matching SequentialPickup.Type.
    /// </summary>
    public string BigLollipopTrigger;
    public string BlackberryTrigger;
    public string BlueberryTrigger;
    public string CaramelTrigger;
    public string CherryTrigger;
    public string KeyTrigger;
    public string LollipopTrigger;
    public string PinkCandyTrigger;
    public string RaspberryTrigger;
    public string RedCandyTrigger;
    public string StrawberryTrigger;

    public Animator animator;

	// Use this for initialization
	void Start ()
    {
        GameObject myObject = GameObject.Find(objectName);
	}
	
    /// <summary>
    /// The caught pickup's type decides which of the trigger names above is passed to SetTrigger.
    /// </summary>
    public void OnPickupCaught(SequentialPickup pickup)
    {
        // Without an animator, caught pickups are ignored.
        if (animator == null)
            return;

        // A type with no case here fires no trigger.
        switch (pickup.type)
        {
            case SequentialPickup.Type.BigLollipop:
                animator.SetTrigger(BigLollipopTrigger);
                break;
            case SequentialPickup.Type.Blackberry:
                animator.SetTrigger(BlackberryTrigger);
                break;
            case SequentialPickup.Type.Blueberry:
                animator.SetTrigger(BlueberryTrigger);
                break;
            case SequentialPickup.Type.Caramel:
                animator.SetTrigger(CaramelTrigger);
                break;
            case SequentialPickup.Type.Cherry:
                animator.SetTrigger(CherryTrigger);
                break;
            case SequentialPickup.Type.Key:
                animator.SetTrigger(KeyTrigger);
                break;
            case SequentialPickup.Type.Lollipop:
                animator.SetTrigger(LollipopTrigger);
                break;
            case SequentialPickup.Type.PinkCandy:
                animator.SetTrigger(PinkCandyTrigger);
                break;
            case SequentialPickup.Type.Raspberry:
                animator.SetTrigger(RaspberryTrigger);
                break;
            case SequentialPickup.Type.RedCandy:
                animator.SetTrigger(RedCandyTrigger);
                break;
            case SequentialPickup.Type.Strawberry:
                animator.SetTrigger(StrawberryTrigger);
                break;
        }
    }

}
