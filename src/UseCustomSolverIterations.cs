/*
 * On Awake, applies the serialized solver iteration count to an attached Rigidbody, if any.
 */
using UnityEngine;

public class UseCustomSolverIterations : MonoBehaviour {

	[SerializeField]
	int solverIterations = 1;
	
	void Awake () {
		if(GetComponent<Rigidbody>() != null)
			GetComponent<Rigidbody>().solverIterationCount = solverIterations;
	}
}
