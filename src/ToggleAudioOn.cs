/// <summary>
/// A toggle state that unmutes all audio and is active while audio is unmuted.
/// </summary>
public class ToggleAudioOn : ToggleState
{
	protected override void applyLogic()
	{
		AudioManager.instance.isAllAudioMuted = false;
	}
	
	public override bool isCurrentState()
	{
		return !AudioManager.instance.isAllAudioMuted;
	}
}
