/*
 * A toggle state that clears the low-quality flag and is active while it is clear.
 */
using UnityEngine;

public class ToggleQualityHi : ToggleState
{
	protected override void applyLogic()
	{
		GameQuality.isUsingLowQuality = false;
	}
	
	public override bool isCurrentState()
	{
		return !GameQuality.isUsingLowQuality;
	}
}
