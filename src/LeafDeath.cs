/*
 * Runs the leaf effect here on every death, visual-only included.
 */
using UnityEngine;

public class LeafDeath : AbstractDeath 
{
	public override void die (bool visualOnly)
	{
        LeafEffect.Run(transform.position);
	}
}
