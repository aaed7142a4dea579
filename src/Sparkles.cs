/*
 * Runs a sparkle effect at this object's position every 0.3 to 0.7 seconds while enabled, unless
 * low quality is in use when it is enabled.
 */
using UnityEngine;
using System.Collections;

public class Sparkles : MonoBehaviour {

	void OnEnable () {
		if (!GameQuality.isUsingLowQuality) {
			StartCoroutine(sparkle());
		}
	}

	void OnDestroy () {
		StopAllCoroutines();
	}

	IEnumerator sparkle () {
        while (enabled) {
			yield return new WaitForSeconds(Random.Range(0.3f, 0.7f));
			SparkleEffect.Run(transform.position);

		}
	}
}
