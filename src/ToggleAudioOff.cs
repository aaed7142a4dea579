/*
 * A toggle state that mutes all audio and is active while audio is muted.
 */
using UnityEngine;

public class ToggleAudioOff : ToggleState
{
	protected override void applyLogic()
	{
		AudioManager.instance.isAllAudioMuted = true;
	}
	
	public override bool isCurrentState()
	{
		return AudioManager.instance.isAllAudioMuted;
	}
}
