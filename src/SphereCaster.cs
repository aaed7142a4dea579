/*
 * Tests for colliders overlapping a sphere at this object's position, using either a given radius
 * or defaultRadius.
 */
using UnityEngine;

public class SphereCaster : MonoBehaviour
{

	public float defaultRadius;
	public LayerMask defaultLayerMask;

	public bool castSphere(float radius, LayerMask _mask)
	{
		// True if any collider on the masked layers overlaps the sphere.
		return Physics.CheckSphere(this.transform.position, radius, _mask);
	}

	public bool castSphere(LayerMask _mask)
	{
		return Physics.CheckSphere(this.transform.position, defaultRadius, _mask);
	}
}
