using UnityEngine;

public class EnemyVulnerableShake : MonoBehaviour
{
	public Vector3 maxOffset;
	public AnimationCurve curve;

	/// <summary>
	/// Subscribing and calling updateState here keeps this enabled only during star mode or frenzy.
	/// </summary>
	void Start()
	{
		PowerupStarmode.StarModeStarted += updateState;
		PowerupStarmode.StarModeEnded += updateState;
		Frenzy.FrenzyStarted += updateState;
		Frenzy.FrenzyEnded += updateState;
		// A mode may already be running before Start, so the state is checked once right away.
		updateState();//check for catch up
	}

	private void updateState()
	{
		if (PowerupStarmode.isEnabled || Frenzy.isInFrenzy())
		{
			enabled = true;
		}
		else
		{
			enabled = false;
			// Disabling stops Update, so the scale is reset here or it would stay stretched.
			this.transform.localScale = Vector3.one;
		}
	}

	void Update()
	{
		// The curve is sampled at twice game time; with maxOffset (1,1,1) and a curve value of 1,
		// the scale becomes 1.3 on each axis.
		this.transform.localScale = Vector3.one + (maxOffset * 0.3f * curve.Evaluate(Time.time * 2f));
	}

	void OnDestroy()
	{
		PowerupStarmode.StarModeStarted -= updateState;
		PowerupStarmode.StarModeEnded -= updateState;
		Frenzy.FrenzyStarted -= updateState;
		Frenzy.FrenzyEnded -= updateState;
	}
}
