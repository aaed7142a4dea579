/*
 * Plays the coin sound and reports coinValue to coinPickedUp subscribers. It then removes the
 * coin, returning it to PropBreakPool or destroying it.
 */
using UnityEngine;

public class CollectableBouncyCoin : CollectableItem {
	public static int coinMultiplier = 1;
	[SerializeField] private int coinValue;
	public static event System.Action<int> coinPickedUp;

	public override void collect (GameObject _collector)
	{
		AudioManager.playEffect (AudioID.CoinChing);

		if (coinPickedUp != null) {
			coinPickedUp(coinValue);
		}

        OnPrepareScene();

	}

    protected override void OnPrepareScene ()
    {

		// Having a ReturnToPoolTimed component is what selects the pool path over Destroy.
		ReturnToPoolTimed timedDestroy = gameObject.GetComponent<ReturnToPoolTimed>();
		if (timedDestroy != null) {
			PropBreakPool.returnToPool(gameObject);
		} else {

			Destroy(gameObject);
		}
    }
}
