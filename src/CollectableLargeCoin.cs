/*
 * Adds one coin with the coin sound and destroys itself without running the base pickup.
 */
using UnityEngine;

public class CollectableLargeCoin : PowerUpItem {

	public override void collect (GameObject _collector)
	{
		AudioManager.playEffect (AudioID.CoinChing);
		CoinWallet.addCoins (1);
        Destroy(this.gameObject);

    }
}
