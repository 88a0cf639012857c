/*
 * Holds one child at a local position and slides it between that position and scaledPosition over
 * one second when ScaleUp or ScaleDown is received. Both do nothing until PlaceChild has parented
 * a child here.
 */
using UnityEngine;
using System.Collections;

public class ChildPlacer : MonoBehaviour 
{
    private GameObject placedChild;

	public Vector2 position = Vector2.zero;
	public Vector3 targetScale = new Vector3(1f, 1f, 1f);

	public Vector2 scaledPosition = new Vector3(1f, 1f, 1f);

	private float moveTime = 1f;
    
    void Start()
	{
	}

    void ScaleUp()
    {
        if (placedChild == null) { return; }

        MoveChildToScaledPosition();
    }

    void ScaleDown()
    {
        if (placedChild == null) { return; }

        MoveChildToOriginalPosition();
    }

    void MoveChildToScaledPosition()
    {
        // Stopping by name ends an earlier slide so two never fight; this works because the
        // coroutine is also started by name.
        StopCoroutine("MoveChild");
        StartCoroutine("MoveChild", scaledPosition);
    }

    void MoveChildToOriginalPosition()
    {
        StopCoroutine("MoveChild");
        StartCoroutine("MoveChild", position);
    }

    IEnumerator MoveChild(Vector2 targetPosition)
    {
        // Starts from wherever the child is now, so a slide reversed midway continues from there.
        Vector3 startingPosition = placedChild.transform.localPosition;
        float totalTime = 0;

        while (totalTime < moveTime)
        {
            placedChild.transform.localPosition = Vector3.Lerp(startingPosition, targetPosition, totalTime / moveTime);

            yield return null;

            totalTime += Time.deltaTime;
        }

        // The loop ends before t reaches 1, so the exact target is set at the end.
        placedChild.transform.localPosition = targetPosition;
    }


	
	void OnDrawGizmosSelected() {

		Gizmos.color = Color.magenta;

		Gizmos.DrawSphere(transform.localToWorldMatrix.MultiplyPoint(position), 0.2f);

		Gizmos.color = Color.cyan;

		Gizmos.DrawSphere(transform.localToWorldMatrix.MultiplyPoint(scaledPosition), 0.2f);
	}



    void PlaceChild(GameObject child)
    {
        child.transform.SetParent(transform);
        child.transform.localPosition = position;
        child.transform.localScale = targetScale;

        placedChild = child;
    }
}
