/*
 * Mirrors the current game score into a label, refreshing on enable and on each score-changed
 * event while the object is enabled.
 */
using UnityEngine;

public class ScoreDisplayLabel : MonoBehaviour
{
	[SerializeField]private ValvorioLabel label;

	/// <summary>
	/// Reset runs in the editor and finds or adds the label so the serialized field is filled.
	/// </summary>
	private void Reset()
	{
		label = GetComponent<ValvorioLabel>();
		if(label == null)
		{
			label = gameObject.AddComponent<ValvorioLabel>();
		}
	}
	
	private void Awake()
	{
		onScoreChange();
	}
	
	private void OnEnable()
	{
		GameScores.scoreChangedEvent -= onScoreChange;
		GameScores.scoreChangedEvent += onScoreChange;
		onScoreChange();
	}
	
	private void OnDisable()
	{
		GameScores.scoreChangedEvent -= onScoreChange;
	}
	
	private void onScoreChange()
	{
		label.label.text = GameScores.currentScore.ToString();
	}
}
