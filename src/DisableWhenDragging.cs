/*
 * Hides a target object while a scroll view is being dragged and shows it again once the scroll
 * view stops moving.
 */
using UnityEngine;

public class DisableWhenDragging : MonoBehaviour {
	[SerializeField]
	private UIScrollView scrollView;
	[SerializeField]
	private GameObject target;


	private void Reset () {
		scrollView = GetComponentsInChildren<UIScrollView>(true)[0];
	}

		
	private void Awake() {
		// Removing each handler before adding it keeps it from being registered twice.
		scrollView.onDragStarted -= disable;
		scrollView.onDragStarted += disable;

		scrollView.onStoppedMoving -= enable;
		scrollView.onStoppedMoving += enable;
	}


	private void OnDestroy() {
		scrollView.onDragStarted -= disable;
		scrollView.onStoppedMoving -= enable;
	}


		
	private void enable() {
		target.SetActive(true);
	}


	private void disable() {
		target.SetActive(false);
	}

}
