/*
 * A toggle state that sets the low-quality flag and is active while it is set.
 */
using UnityEngine;

public class ToggleQualityLo : ToggleState
{
	protected override void applyLogic()
	{
		GameQuality.isUsingLowQuality = true;
	}
	
	public override bool isCurrentState()
	{
		return GameQuality.isUsingLowQuality;
	}
}
