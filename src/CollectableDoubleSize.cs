/*
 * Starts the size power-up, hides the renderer, runs the base pickup, then destroys the object.
 */
using UnityEngine;

public class CollectableDoubleSize : PowerUpItem {

	public override void collect (GameObject _collector)
	{
		SuperSize.StartPowerUp (false,0);
		m_renderer.enabled = false;
		base.collect (_collector);
        
        Destroy(this.gameObject);
    }
}
