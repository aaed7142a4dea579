/// <summary>
/// A toggle state that unmutes music and mutes sound, and is active only when both hold.
/// </summary>
public class ToggleMusicOnSoundOff : ToggleState
{
	protected override void applyLogic()
	{
		AudioManager.instance.isMusicMuted = false;
		AudioManager.instance.isSoundMuted = true;
	}
	
	public override bool isCurrentState()
	{
		return !AudioManager.instance.isMusicMuted && AudioManager.instance.isSoundMuted;
	}
}
