using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fixed ring of five room bodies reused in turn.
/// </summary>
public static class RoomBodyPool {
	private static Queue<RoomBody> bodies;

	public static void load() {
		GameObject[] ds = ResourcesHelper.LoadAndInstantiateMany("NewRoomParts/RoomBody", 5);

		bodies = new Queue<RoomBody>();
		for (int i = 0; i < ds.Length; i++) {
			bodies.Enqueue(ds[i].GetComponent<RoomBody>());
		}

	}

	public static void clear() {
		bodies = null;
	}

	public static RoomBody getNext(bool _first) {
		// A dequeued body is reset then put straight back at the end, so it is reused five calls
		// later.
		RoomBody bd = bodies.Dequeue();

		bd.resetBody(_first);

		bodies.Enqueue(bd);
		return bd;
	}



}
