/*
 * Keeps a fixed set of effect instances and reuses them in turn. Load must run before EmitNext,
 * and low quality shrinks the set in use to optimizedCount.
 */
using UnityEngine;

public class PooledEffect : MonoBehaviour {
	PooledEffectObject[] effectObjects;
	int current;
	int max;
	int optimizedCount;

	void Awake () {
		GameQuality.gameQualityChanged += optimize;
	}

	public void Load (string prefab, int count, int _optimizedCount) {
		max = count;

		GameObject[] loaded = ResourcesHelper.LoadAndInstantiateMany(prefab, count);
		effectObjects = new PooledEffectObject[ loaded.Length ];
		for (int i=0; i<loaded.Length; i++) {
			effectObjects[i] = loaded[i].GetComponent<PooledEffectObject>();
			effectObjects[i].transform.parent = transform;
		}

		optimizedCount = _optimizedCount;
		optimize (GameQuality.isUsingLowQuality);
	}

	public void EmitNext (Vector3 _position) {
		// Round robin over the first max objects: with max 4 the order is 1, 2, 3, 0, 1, reusing
		// the oldest each time.
		current = (current+1) % max;
		effectObjects[current].Emit(_position);
	}

	void OnDestroy () {
		GameQuality.gameQualityChanged -= optimize;
	}

	public void optimize (bool low) {
		if (low) {
			max = optimizedCount;
		} else {
			max = effectObjects.Length;
		}

		current = Mathf.Clamp(current, 0, max);
	}
}
