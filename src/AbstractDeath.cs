/*
 * Base death behaviour that by default destroys the owning game object.
 */
using UnityEngine;

public abstract class AbstractDeath : MonoBehaviour {

	public virtual void die(bool visualOnly = false)
	{
		Destroy (gameObject);
    }
}
