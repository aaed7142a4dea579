/*
 * Forces a frenzy to start, hides the renderer, runs the base pickup and destroys the object.
 */
using UnityEngine;

public class CollectableDisco : PowerUpItem {

	public override void collect (GameObject _collector)
	{
		Frenzy.ForceFrenzyEnter ();
		m_renderer.enabled = false;
		Destroy (gameObject);
        base.collect(gameObject);

        Destroy(this.gameObject);
    }
}
