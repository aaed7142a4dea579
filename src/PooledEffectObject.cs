/*
 * One pooled effect: hidden until Emit places it and restarts its particle systems, then hidden
 * again once none of them is alive.
 */
using UnityEngine;

public class PooledEffectObject : MonoBehaviour {

	public ParticleSystem[] particleSystems;
    Transform cachedTransform;

	float lastUpdate;
	float updateInterval = 0.5f;

	void Awake () {
        cachedTransform = transform;
		lastUpdate = Time.unscaledTime;
		gameObject.SetActive(false);
	}

	public void Emit (Vector3 position) {
        gameObject.SetActive(true);
        cachedTransform.position = position;
		
		for (int i=0; i<particleSystems.Length; i++) {
			if (particleSystems[i].gameObject.activeSelf == false) {
				continue;
			}
			if (particleSystems[i].IsAlive()) {
                // A system still playing is rewound and cleared, so the reuse starts fresh.
                particleSystems[i].time = 0;
				particleSystems[i].Clear(true);
			}
			particleSystems[i].Play(true);
		}
	}

	void Update () {
		// Checks only every half second of unscaled time.
		if (lastUpdate < Time.unscaledTime) {
			lastUpdate = Time.unscaledTime + updateInterval;

			bool noneAlive = true;
			for (int i=0; i<particleSystems.Length; i++) {
				if (particleSystems[i].IsAlive(true)) {
					noneAlive = false;
					break;
				}
			}
			// Deactivating hands the object back to the pool for the next Emit.
			if (noneAlive) {
				gameObject.SetActive(false);
			}
		}
	}
}
