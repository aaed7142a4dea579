using UnityEngine;

/// <summary>
/// Only works from the inspector context menu in the editor. Reset fills myTransform when the
/// component is added, but target must be set by hand or lookAtTarget throws.
/// </summary>
public class LookAtTool : MonoBehaviour {

	/*
	 * To use: Put component on the same object as the camera or any other object 
	 * that is supposed to look at the supposed target.
	 */
	
	// The two objects refered here
	[SerializeField]
	private Transform myTransform;
	[SerializeField]
	private Transform target;
	
	// When the component is attached, set the variables
	private void Reset() {
		// Setting myTransform to the transform of this object
		myTransform = this.transform;
	}
	
	// This adds the methods to the object.
	[ContextMenu("Look at target")]
	private void lookAtTarget() {
		// Make myTransform to look at the target
		myTransform.LookAt(target.position);
	}
}
