using UnityEngine;

/// <summary>
/// Attaching this script to a UI button will make it create a copy of the specified object as a child of the panel.
/// </summary>

public class PlaceChildOnClick2 : MonoBehaviour
{
    public Transform objectTemplate;

    public RectTransform pie1Transform;

    public bool placeChild;

	void Update ()
	{
        //Botton Trigger
        if (placeChild)
        {
            // Cleared first so that each time the flag is set produces exactly one copy.
            placeChild = false;

            Transform go = Instantiate(objectTemplate) as Transform;

            // The copy has no parent yet. A PlaceChild receiver on this object must exist, or
            // SendMessage reports an error.
            SendMessage("PlaceChild", go.gameObject);

            if(pie1Transform.eulerAngles.z <= 190)
            {
                Debug.Log(objectTemplate.localRotation);
            }

		}
	}
}
