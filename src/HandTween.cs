/*
 * Loops a hand animation that moves the hand by an offset and squeezes it vertically. Both curves
 * are sampled at the same repeating time value, starting from the local position captured in
 * Awake.
 */
using UnityEngine;

/// <summary>
/// Class responsible for moving and squeezing the hand object on the UI.
/// </summary>
public class HandTween : MonoBehaviour 
{
	#region Inspector variables
	
	[Header("All tweens")]
	[SerializeField] private Transform myTransform;
	[SerializeField] private float movementDuration = 1f;

	[Header("Position")]
	[SerializeField] private AnimationCurve movementCurve;
	[SerializeField] private Vector3 positionOffset;

	[Header("Squeeze")]
	[SerializeField] private AnimationCurve squeezeCurve;
	
	#endregion

	#region Private variables

	private float lerpAmount;
	private Vector3 originPosition;

	#endregion

	#region Mono Behaviour Methods

	void Reset()
	{
		myTransform = transform;
	}

	void Awake()
	{
		originPosition = myTransform.localPosition;
	}

	void Update () 
	{
		// Mathf.Repeat wraps time into 0 to movementDuration. With a 2 s duration and Time.time at
		// 5.5, the curves are sampled at 1.5, so the curve keys are in seconds rather than
		// fractions.
		lerpAmount = Mathf.Repeat(Time.time, movementDuration);
		myTransform.localPosition = originPosition + positionOffset * movementCurve.Evaluate(lerpAmount);
		// Only the y scale changes, so the squeeze keeps width and depth at 1.
		myTransform.localScale = new Vector3(1f, squeezeCurve.Evaluate(lerpAmount), 1f);
	}

	#endregion
}
