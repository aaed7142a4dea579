/*
 * Runs the wheel effect here on every death, visual-only included.
 */
using UnityEngine;

public class WheelDeath : AbstractDeath
{
	public override void die (bool visualOnly)
	{
        WheelEffect.Run(transform.position);
	}
}
