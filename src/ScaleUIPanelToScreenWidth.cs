/*
 * Resizes a clipping panel to the window's width and its view height while keeping its clip
 * offset. The resize waits one frame after each start or enable.
 */
using UnityEngine;
using System.Collections;

public class ScaleUIPanelToScreenWidth : MonoBehaviour {
	public UIPanel myPanel;


	private void Reset() {
		myPanel = GetComponent<UIPanel>();
	}


	private void Start() {
		// StopAllCoroutines in OnEnable keeps this second call from leaving two resizes pending.
		OnEnable();
	}


	private void OnEnable () {
		StopAllCoroutines();
		StartCoroutine(updateSize());
	}


	private IEnumerator updateSize() {
		yield return null;
		myPanel.SetRect(
			myPanel.clipOffset.x,
			myPanel.clipOffset.y,
			myPanel.GetWindowSize().x,
			myPanel.GetViewSize().y
		);
	}
}
