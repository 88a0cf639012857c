/*
 * At Start, applies the configured sorting layer name and order to this object's required
 * Renderer.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class ParticleSystemLayer : MonoBehaviour
{
	public int sortOrder;
	public string layerName = "Bunny";


	void Start()
	{
		Renderer r = GetComponent<Renderer>();
		r.sortingLayerName = layerName;
		r.sortingOrder = sortOrder;
	}
}
