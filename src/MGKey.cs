/*
 * Moves a key up and down between two points, and on AttemptOpen thrusts it forward along x and
 * back. UpAndDown runs one leg, then restarts itself with the opposite direction, and holds still
 * while GameManager_OD reports the game inactive. AttemptOpen stops the bobbing and starts
 * LungeForward once. After the return trip the lunge clears the KeyHole collided flag and resumes
 * bobbing in the direction saved in lastDir.
 */
using UnityEngine;
using System.Collections;

public class MGKey : MonoBehaviour
{
	public Transform topPosition;
	public Transform bottomPosition;
	public float velocity;

	private Vector3 originalPosition;
	private bool lunging;
	/// <summary>
	/// Multiplies velocity; a change through SetSpeed applies from the next leg, when UpAndDown
	/// recomputes its speed.
	/// </summary>
	private float acceleration = 1.0F;
	private bool lastDir = true;

	public float lungeDistance = 10F;
	public float lungeSpeed = 75F;
	
	// Use this for initialization
	void Start ()
	{
		originalPosition = transform.position;

		StartCoroutine("UpAndDown", true);
	}
	
	private void SetSpeed (float acceleration)
	{
		this.acceleration = acceleration;
		Debug.Log("Setting speed at " + acceleration);
	}

	private void AttemptOpen()
	{
		if (!lunging)
		{
			StopCoroutine("UpAndDown");
			StartCoroutine("LungeForward");
			lunging = true;
		}
	}

	private IEnumerator LungeForward ()
	{
		float startingX = transform.position.x;
		float finalX = startingX + lungeDistance;

		float animationTime = 0F;
		// Each way takes lungeDistance / lungeSpeed, which is 10 / 75 ≈ 0.13 s with the defaults.
		float totalTime = lungeDistance / lungeSpeed;

		while (animationTime < totalTime)
		{
			transform.position = new Vector3(Mathf.Lerp(startingX, finalX, animationTime / totalTime), transform.position.y, transform.position.z);

			animationTime += Time.deltaTime;

			yield return null;
		}

		animationTime = 0F;

		while (animationTime < totalTime)
		{
			transform.position = new Vector3(Mathf.Lerp(finalX, startingX, animationTime / totalTime), transform.position.y, transform.position.z);

			animationTime += Time.deltaTime;

			yield return null;
		}

		transform.position = new Vector3(startingX, transform.position.y, transform.position.z);

		lunging = false;
		GetComponent<KeyHole>().collided = false;
		StartCoroutine("UpAndDown", lastDir);
	}

	private IEnumerator UpAndDown(bool up)
	{
		lastDir = up;

		Vector3 targetPosition = topPosition.position;

		if (!up)
		{
			targetPosition = bottomPosition.position;
		}

		// Sets the leg duration: a 4-unit gap at velocity 2 and acceleration 1 takes 2 s.
		float speed = velocity * acceleration;

		float animationTime = 0F;
		float startingPosition = transform.position.y;
		float totalAnimationTime = Mathf.Abs(targetPosition.y - transform.position.y) / speed;

		// Mathf.Lerp clamps t to 1, so the key reaches the target and the loop ends. While the
		// game is inactive animationTime does not grow, so the leg resumes where it paused.
		while (Mathf.Abs(targetPosition.y - transform.position.y) > .1F)
		{
			if (!GameManager_OD.instance.isGameActive)
			{
				yield return null;
			}
			else
			{
				transform.position = new Vector3(transform.position.x, Mathf.Lerp(startingPosition, targetPosition.y, animationTime / totalAnimationTime), transform.position.z);

				animationTime += Time.deltaTime;

				yield return null;
			}
		}

		StartCoroutine("UpAndDown", !up);
	}
}
