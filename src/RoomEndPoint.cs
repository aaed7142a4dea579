/*
 * Exposes its object's world position as a room end point.
 */
using UnityEngine;

public class RoomEndPoint : MonoBehaviour {

	public Vector3 getEndPoint() {
		return transform.position;
	}
}
