/*
 * Shows tutorial arrows driven by static state. enable and disable gate the whole arrow root, and
 * the left and right flags choose which arrow sprites show. Changing any of them redraws the most
 * recently awakened instance, if one exists. Awake registers itself and draws the current state.
 */
using UnityEngine;

public class TutorialArrows : MonoBehaviour {
	
	#region Properties

	/// <summary>
	/// Starts false, so the arrows stay hidden until enable is called.
	/// </summary>
	static bool allowEnableArrows = false;
	static bool m_isLeftDisplayed;
	public static bool isLeftDisplayed {
		get {
			return m_isLeftDisplayed;
		}
		set {
			// An unchanged value returns early, so redundant sets skip the redraw.
			if (m_isLeftDisplayed == value) return;
			m_isLeftDisplayed = value;
			if (Instance != null) {
				Instance.updateVisual ();
			}
		}
	}
	static bool m_isRightDisplayed;
	public static bool isRightDisplayed {
		get {
			return m_isRightDisplayed;
		}
		set {
			if (m_isRightDisplayed == value) return;
			m_isRightDisplayed = value;
			if (Instance != null) {
				Instance.updateVisual ();
			}
		}
	}
	[SerializeField] GameObject commonRoot;
	[SerializeField] UISprite leftArrow;
	[SerializeField] UISprite rightArrow;

	static TutorialArrows Instance;

	#endregion

	#region Methods

	public static void enable () {
		if (allowEnableArrows) return;
		allowEnableArrows = true;
		if (Instance != null) {
			Instance.updateVisual ();
		}
	}

	public static void disable () {
		if (!allowEnableArrows) return;
		allowEnableArrows = false;
		if (Instance != null) {
			Instance.updateVisual ();
		}
	}

	public static void setLeftDisplay (bool _isDisplayed) {
		if (isLeftDisplayed == _isDisplayed) return;

		isLeftDisplayed = _isDisplayed;
		if (Instance != null) {
			Instance.updateVisual ();
		}
	}

	public static void setRightDisplay (bool _isDisplayed) {
		if (isRightDisplayed == _isDisplayed) return;

		isRightDisplayed = _isDisplayed;
		if (Instance != null) {
			Instance.updateVisual ();
		}
	}

	#endregion


	#region Lifecycle

	void Awake () {
		Instance = this;
		updateVisual();
	}

	void updateVisual () {
		// While the root is hidden the sprites keep their last state; they are refreshed the next
		// time arrows are allowed.
		if (allowEnableArrows) {
			commonRoot.SetActive(true);
			leftArrow.enabled = isLeftDisplayed;
			rightArrow.enabled = isRightDisplayed;
		}
		else {
			commonRoot.SetActive (false);
		}
	}

	#endregion

}
