using UnityEngine;

public class SequentialPickup : MonoBehaviour
{
	public enum Type {Blackberry, Blueberry, Cherry, Raspberry, Strawberry, Lollipop, BigLollipop, PinkCandy, RedCandy, Caramel, Key};
	public Type type;

	// Use this for initialization
	void Awake()
	{
	}
	
	public static int test = 0;

	// Update is called once per frame
	void Update()
	{
	}
	
	void OnPickedUp(GameObject picker)
	{
		// GameState decides whether this pickup fits the required order; this component only
		// reports it.
		GameState.Instance.SendMessage("OnPickupCaught", this, SendMessageOptions.DontRequireReceiver);
	}
}
