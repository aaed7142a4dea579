/*
 * Destroys the assigned target, or its own object when none is set.
 */
using UnityEngine;


public class EneyDeath : AbstractDeath {

	public GameObject target;

	public override void die (bool visualOn = false)
	{
		if (target == null) {
			target = gameObject;
		}

		Destroy (target);
	}
}
