/*
 * Reuses room bodies in a ring. load instantiates them from Resources, and getNext dequeues the
 * oldest, resets it and enqueues it again. With N bodies, each one comes back every Nth call; load
 * must run before getNext.
 */
using UnityEngine;
using System.Collections.Generic;

public static class RoomBodyPool {
	private static Queue<RoomBody> bodies;

	public static void load() {
		GameObject[] bodyObjects = ResourcesHelper.LoadAndInstantiateMany("NewRoomParts/RoomBody", 5);

		bodies = new Queue<RoomBody>();
		for (int i = 0; i < bodyObjects.Length; i++) {
			bodies.Enqueue(bodyObjects[i].GetComponent<RoomBody>());
		}

	}

	public static void clear() {
		bodies = null;
	}

	public static RoomBody getNext(bool _first) {
		RoomBody body = bodies.Dequeue();

		body.resetBody(_first);

		bodies.Enqueue(body);
		return body;
	}



}
