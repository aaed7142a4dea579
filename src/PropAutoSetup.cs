/*
 * Holds only a configureCollider flag; the component has no behaviour of its own.
 */
using UnityEngine;

public class PropAutoSetup : MonoBehaviour {

	public bool configureCollider;
}
