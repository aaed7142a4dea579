/*
 * Runs the paper effect here on every death, visual-only included.
 */
using UnityEngine;

public class PaperDeath : AbstractDeath 
{
	public override void die (bool visualOnly)
	{
        PaperEffect.Run(transform.position);
	}
}
