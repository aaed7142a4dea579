/*
 * Starts star mode, runs the base pickup, then destroys this object.
 */
using UnityEngine;

public class CollectableStarmode : PowerUpItem {

	public override void collect (GameObject _collector)
	{
		PowerupStarmode.StartPowerUp ();
		base.collect (_collector);

        Destroy(this.gameObject);
    }
}
