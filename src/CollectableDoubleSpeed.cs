/*
 * Starts the speed power-up, runs the base pickup, then destroys this object.
 */
using UnityEngine;

public class CollectableDoubleSpeed : PowerUpItem {

	public override void collect (GameObject _collector)
	{
		PowerupSpeed.StartPowerUp (false,0);
		base.collect (_collector);

        Destroy(this.gameObject);
    }
}
