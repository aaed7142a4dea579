using UnityEngine;

/// <summary>
/// Draws a simple gizmo cube.
/// </summary>
public class GizmoCube : MonoBehaviour
{
	/// <summary>
	/// The drawn colour.
	/// </summary>
	public Color color;

	// Base loop
	private void OnDrawGizmosSelected()
	{
		Gizmos.color = color;
		// Uses local scale as the cube's size. Rotation is ignored, and the cube shows only while
		// selected.
		Gizmos.DrawCube(transform.position, transform.localScale);
	}
}
