/*
 * Gives a prop a score and announces its creation. Awake caches the transform, stores the object's
 * name in the static last and then raises propCreated, so handlers such as Room's counter can read
 * last during the event.
 */
using UnityEngine;
using System;

public class PropValue : MonoBehaviour {
	public static string last;
	private Transform myTransform;
	[SerializeField]
	private int scoreValue = 50;

	[SerializeField]
	private bool ignoreScoreValueByCategory;

	public static event Action propCreated;

	void Awake() {
		myTransform = transform;
		last = gameObject.name;
		if (propCreated!=null) {
			propCreated();
		}
	}

	public void setValue(int _scoreValue) {
		// When the flag is set, the serialized score survives category-wide assignment.
		if (!ignoreScoreValueByCategory) {
			scoreValue = _scoreValue;
		}
	}

	public int getValue() {
		return scoreValue;
	}

	/// <summary>
	/// The squared distance skips the square root and still orders props correctly.
	/// </summary>
	public float getSqrMagnitudeDistance(Vector3 _position) {
		return Vector3.SqrMagnitude(_position - myTransform.position);
	}

}
