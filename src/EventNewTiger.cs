/*
 * When the player enters this trigger, every active PlatformerBunnyMovement gets this object as a
 * disruptor, and one or both icon animations start. The horizontal one runs the GreenBarrel and
 * BlueBarrel arrows for 0.8 seconds, parks them, sends MirrorScreen, removes the disruptors and
 * turns this icon. The vertical one spins the BlueBarrel object at the origin for 0.8 seconds,
 * parks it at x 45, sends FlipScreen, removes the disruptors, swaps colors and turns the icon.
 */
using UnityEngine;
using System.Collections;

public class EventNewTiger : MonoBehaviour 
{
    public NewRingMasterEvents myRingMasterEvents;
    public bool isGreen;
    public bool isHorizontal;
    public bool isVertical;
    /// <summary>
    /// Filled on each player entry and read again when a coroutine ends. The objects given
    /// RemoveDisruptor are whatever the array holds at that moment, which a later entry may have
    /// refilled.
    /// </summary>
    PlatformerBunnyMovement[] movingObjects;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // FindObjectsOfType returns only active objects, so movers activated later never get
            // this disruptor.
            movingObjects = FindObjectsOfType(typeof(PlatformerBunnyMovement)) as PlatformerBunnyMovement[];

            foreach (PlatformerBunnyMovement movingObject in movingObjects)
            {
                movingObject.AddDisruptor(this);
            }

            // Both flags may be set; then both coroutines run at once, and each removes the
            // disruptors and turns the icon after its own 0.8 seconds.
            if (isHorizontal)
            {
                StartCoroutine(animateIconHorizontal());
            }

            if (isVertical)
            {
                StartCoroutine(animateIconVertical());
            }
        }
    }

    IEnumerator animateIconHorizontal()
    {
        // Both objects need an ArrowAnimation component. At its 60 units a second, each arrow
        // travels about 48 units in the 0.8 seconds.
        var rArrow = GameObject.FindGameObjectWithTag("GreenBarrel");
        var lArrow = GameObject.FindGameObjectWithTag("BlueBarrel");

        rArrow.GetComponent<ArrowAnimation>().enabled = true;
        lArrow.GetComponent<ArrowAnimation>().enabled = true;

        yield return new WaitForSeconds(0.8f);

        rArrow.GetComponent<ArrowAnimation>().enabled = false;
        lArrow.GetComponent<ArrowAnimation>().enabled = false;

        // The arrows are placed at these fixed points, not back where they started.
        rArrow.transform.position = new Vector3(-28, -4, 0);
        lArrow.transform.position = new Vector3(28, 4, 0);

        // SendMessage reaches the private MirrorScreen by name; without options it expects a
        // receiver on that object.
        myRingMasterEvents.SendMessage("MirrorScreen");

        foreach (PlatformerBunnyMovement movingObject in movingObjects)
        {
            movingObject.RemoveDisruptor(this);
        }

        changeIcoRotation();
    }

    IEnumerator animateIconVertical()
    {
        var flipThingy = GameObject.FindGameObjectWithTag("BlueBarrel");

        // FlipThingyAnimation turns it at 150 degrees a second, so it turns about 120 degrees
        // during the 0.8 second wait.
        flipThingy.transform.position = new Vector3(0, 0, 0);

        flipThingy.GetComponent<FlipThingyAnimation>().enabled = true;

        yield return new WaitForSeconds(0.8f);

        flipThingy.transform.position = new Vector3(45, 0, 0);

        flipThingy.GetComponent<FlipThingyAnimation>().enabled = false;

        myRingMasterEvents.SendMessage("FlipScreen");

        foreach (PlatformerBunnyMovement movingObject in movingObjects)
        {
            movingObject.RemoveDisruptor(this);
        }

        changeIcoColor(flipThingy);
        changeIcoRotation();
    }

    void changeIcoColor(GameObject flipper)
    {
        var icoColor = gameObject.GetComponent<SpriteRenderer>();
        var flipColor = flipper.gameObject.GetComponent<SpriteRenderer>();

        // Only the vertical kind changes color. It sets both sprites to one of two colors and
        // inverts isGreen, so successive triggers alternate.
        if (isVertical)
        {
            if (!isGreen)
            {
                icoColor.color = new Color32(110, 255, 115, 255);
                flipColor.color = new Color32(110, 255, 115, 255);
                isGreen = true;
            }
            else
            {
                icoColor.color = new Color32(40, 210, 255, 255);
                flipColor.color = new Color32(40, 210, 255, 255);
                isGreen = false;
            }
        }
    }

    /// <summary>
    /// Turns the icon half a turn about y on every trigger, so it toggles between 0 and 180. The
    /// position is kept unchanged.
    /// </summary>
    void changeIcoRotation()
    {
        var rot = transform.rotation;
        // Multiplying on the left applies the half turn in world space after the current rotation.
        rot = Quaternion.Euler(0f, 180f, 0f) * rot;
        var pos = transform.position;

        transform.SetPositionAndRotation(pos, rot);
    }
}
