/*
 * A toggle state that sets the persisted UI-hidden flag and is active while it is set.
 */
using UnityEngine;

public class ToggleUIHide : ToggleState
{
	protected override void applyLogic()
	{
		UIDevOptions.isUIHidden = true;
	}
	
	public override bool isCurrentState()
	{
		return UIDevOptions.isUIHidden;
	}
}
