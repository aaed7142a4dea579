/*
 * Every 0.2 seconds, unless the game is paused, it finds coin-layer colliders within 5 units and
 * raises coinPickedUp for each active one that has a rigidbody, after moving that object to layer
 * 18.
 */
using UnityEngine;
using System.Collections;
using System;

public class CoinMagnetCoinCast : MonoBehaviour {

	private int castMask = 1 << (int)PropLayeringObject.PropLayer.PropCoin;
	public static event Action<Rigidbody> coinPickedUp;
	private float radius = 5;
	private float intervall = .2f;

	void OnDestroy() {
		StopAllCoroutines ();
	}

	void Awake() {
		StartCoroutine (castCoinsEnumerator ());
	}

	IEnumerator castCoinsEnumerator() {
		while (true) {
			yield return new WaitForSeconds (intervall);
			if(!GameModule.isGamePaused())
                castCoins ();
		}
	}

	void castCoins() {
        var results = Physics.OverlapSphere(transform.position, radius, castMask);

        // Walks the hits from last to first; an empty result does nothing.
        for (int i = results.Length - 1; i > -1; i--) {
            Rigidbody coin = results[i].attachedRigidbody;
            if(coin != null) {
				if(coin.gameObject.activeSelf) {
					coin.gameObject.layer = 18;
	                coinPickedUp(coin);
				}
            }
        }
	}
}
