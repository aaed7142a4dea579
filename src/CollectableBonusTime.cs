/*
 * Starts the freeze power-up, hides the renderer, runs the base pickup and destroys the object.
 */
using UnityEngine;

public class CollectableBonusTime : PowerUpItem {

	public override void collect (GameObject _collector)
	{
		PowerupFreeze.StartPowerUp ();
		m_renderer.enabled = false;
		Destroy (gameObject);
        base.collect(gameObject);

        Destroy(this.gameObject);
    }
}
