using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one pickup slot as off, on, grayed out or gold.
/// </summary>
public class UIPickupIndicator : MonoBehaviour
{
    public Sprite onImage;
    public Sprite offImage;
	public Sprite goldImage;
	public Sprite grayedOutImage;
    public bool turnedOn;
	public bool grayedOut;

	private UnityEngine.UI.Image pickupImage;

	public bool hidden;

	/// <summary>
	/// A pulse starts at 1.5 times the current scale and shrinks back over 0.5 s.
	/// </summary>
	private float animationScale = 1.5f;
	private float animationTime = 0.5f;
	private Vector3 restScale;

    void Start()
    {
        pickupImage = GetComponent<UnityEngine.UI.Image>();
		pickupImage.color = Color.white;
        SetImage();

		if(hidden) {
			pickupImage.enabled = false;
		}
    }

    void Update()
    {
       
    }

	/// <summary>
	/// Sets the sprite directly, so a later SetImage call replaces gold with on, off or gray.
	/// </summary>
	public void TurnGold() {
		pickupImage.sprite = goldImage;
	}

    public void GrayOut()
    {
		TurnOnGray ();
    }

	/// <summary>
	/// Gray is shown only while turned on, so graying also turns the slot on.
	/// </summary>
	public void TurnOnGray() {
		grayedOut = true;
		TurnOn ();
	}

    public void TurnOn()
    {
        turnedOn = true;
        SetImage();
    }

    public void TurnOff()
    {
        turnedOn = false;
        SetImage();
    }

    public void Toggle()
    {
        turnedOn = !turnedOn;
        SetImage();
    }

	/// <summary>
	/// Before Start only the flag is set; Start then disables the image.
	/// </summary>
	public void Hide() {
		hidden = true;
		if (pickupImage != null) {
			pickupImage.enabled = false;
		}
	}

	public void Show() {
		pickupImage.enabled = true;
	}

	public void Pulse()
	{
		StartCoroutine(DoPulse());
	}

	IEnumerator DoPulse()
	{
		RectTransform rectTransform = GetComponent<RectTransform>();


		// The scale before the first pulse is the end point, so a pulse started mid-pulse settles
		// on it too.
		if (restScale == Vector3.zero) {
			restScale = rectTransform.localScale;
		}
		Vector3 targetScale = restScale;
		Vector3 startingScale = targetScale * animationScale;

		rectTransform.localScale = startingScale;

		float totalTime = 0;

		while (totalTime < animationTime)
		{
			float animationProgress = totalTime / animationTime;

			//the startScale will get smaller and the targetScale will get bigger
			//as it gets closer to the end of animation.
			rectTransform.localScale = Vector3.Lerp(startingScale, targetScale, animationProgress);

			totalTime += Time.deltaTime;

			yield return null;
		}

		rectTransform.localScale = targetScale;
		yield return null;
	}

    void SetImage()
    {
        // Calls made before Start are skipped; Start calls SetImage to apply the state.
        if (pickupImage == null)
            return;

        if (turnedOn)
        {          
			if(grayedOut) {
				pickupImage.sprite = grayedOutImage;
			} else {
				pickupImage.sprite = onImage;
			}
        }
        else
        {
            pickupImage.sprite = offImage;
        }
    }
}
