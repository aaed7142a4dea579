/*
 * Jitters a transform while the wall moves, scaling random offsets by a curve sampled at
 * WallAlert.relativeDistanceValue. When the wall stops, the transform snaps back to zero.
 */
using UnityEngine;

public class ProximityShake : MonoBehaviour {

	[SerializeField]
	private AnimationCurve curve;
	[SerializeField]
	private Transform targetTransform;

	private float shakeStrength;

	[ContextMenu("Generate curve")]
	void generateCurve() {
		curve = new AnimationCurve();
		curve.AddKey(0f, 0f);
		curve.AddKey(1f, shakeStrength);
		curve.preWrapMode = WrapMode.Clamp;
		curve.postWrapMode = WrapMode.Clamp;

	}

	void Reset() {
		generateCurve();

		if (targetTransform == null) {
			targetTransform = transform;
		}
	}

	void Awake() {
		if (targetTransform == null) {
			targetTransform = transform;
		}
	}
	void Update() {
		if (!WallMovement.isMoving) {
			targetTransform.localPosition = Vector3.zero;
			return;
		}
		// Each axis lies in 0 to 1, so the shake only pushes in positive directions; a strength of
		// 0.2 moves up to 0.2 per axis.
		float x = Random.Range(0f, 1f);
		float y = Random.Range(0f, 1f);
		float z = Random.Range(0f, 1f);

		shakeStrength = curve.Evaluate(WallAlert.relativeDistanceValue);

		targetTransform.localPosition = Vector3.zero+new Vector3(x, y, z)*shakeStrength;
	}
}
