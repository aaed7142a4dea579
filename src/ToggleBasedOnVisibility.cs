using UnityEngine;

/// <summary>
/// Activates the target while this object's renderer is visible to any camera and deactivates it
/// otherwise.
/// </summary>
public class ToggleBasedOnVisibility : MonoBehaviour {
	
	#region Lifecycle
	
	[SerializeField] GameObject targetToToggle;
	
	void OnBecameVisible () {
		targetToToggle.SetActive(true);
	}
	
	void OnBecameInvisible () {
		targetToToggle.SetActive(false);
	}

	#endregion
	
}
