/*
 * On Awake, overrides the attached Rigidbody's centre of mass with the serialized local offset.
 */
using UnityEngine;

public class PropCenterOfMass : MonoBehaviour {

	[SerializeField]
	public Vector3 centerOfMass;

	void Awake() {
		GetComponent<Rigidbody>().centerOfMass = centerOfMass;
	}
}
