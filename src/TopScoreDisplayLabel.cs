/*
 * Shows "TOP" followed by the high score, refreshed in Awake, on each enable, and on every
 * high-score change while enabled.
 */
using UnityEngine;

public class TopScoreDisplayLabel : MonoBehaviour {
	
	
	#region Properties
	
	[SerializeField] ValvorioLabel label;
	
	#endregion
	
	
	#region Lifecycle
	
	/// <summary>
	/// Adds a ValvorioLabel when none is present, so the label field is filled when the component
	/// is first attached.
	/// </summary>
	void Reset () {
		label = GetComponent<ValvorioLabel>();
		if (label == null) {
			label = gameObject.AddComponent<ValvorioLabel>();
		}
	}
	
	void Awake () {
		onScoreChange();
	}
	
	void OnEnable () {
		GameScores.highScoreChangedEvent -= onScoreChange;
		GameScores.highScoreChangedEvent += onScoreChange;
		onScoreChange();
	}
	
	void OnDisable () {
		GameScores.highScoreChangedEvent -= onScoreChange;
	}
	
	#endregion
	
	
	#region Methods
	
	void onScoreChange () {
		label.label.text = "TOP "+GameScores.highscore;
	}
	
	#endregion
	
}
