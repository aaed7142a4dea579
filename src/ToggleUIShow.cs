/*
 * A toggle state that clears the persisted UI-hidden flag and is active while it is clear.
 */
using UnityEngine;

public class ToggleUIShow : ToggleState
{
	protected override void applyLogic()
	{
		UIDevOptions.isUIHidden = false;
	}
	
	public override bool isCurrentState()
	{
		return !UIDevOptions.isUIHidden;
	}
}
