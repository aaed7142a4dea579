using UnityEngine;

/// <summary>
/// Extension class for all transforms
/// </summary>
public static class TransformExtension {

	/// <summary>
	/// Sets transform to parent with identity transform
	/// </summary>
	/// <param name="transform">Transform.</param>
	/// <param name="parent">Parent.</param>
	public static void parentAndReset(this Transform transform,Transform parent){
		// Setting parent keeps the world pose first, and then the local values are overwritten.
		transform.parent = parent;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.identity;
	}
	
}
