/*
 * Returns a pooled object to PropBreakPool returnTime seconds after each enable. Restarting on
 * enable and stopping on disable or destroy keeps one timer per activation.
 */
using UnityEngine;
using System.Collections;

public class ReturnToPoolTimed : MonoBehaviour {

	public float returnTime = 15f;

	public void OnEnable() {
		StopAllCoroutines();
		StartCoroutine(returnToPool());
	}

	public void OnDisable() {
		StopAllCoroutines();
	}

	public void OnDestroy() {
		StopAllCoroutines();
	}

	IEnumerator returnToPool() {
		yield return new WaitForSeconds(returnTime);
		PropBreakPool.returnToPool(gameObject);
	}

}
