/*
 * Stores a piece name, which defaults to the object's own name when the component is reset.
 */
using UnityEngine;


public class DeathPiece : MonoBehaviour {

	public string piece;

	void Reset() {
		piece = gameObject.name;
	}

}
