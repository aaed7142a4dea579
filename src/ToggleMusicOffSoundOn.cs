/// <summary>
/// A toggle state that mutes music and unmutes sound, and is active only when both hold.
/// </summary>
public class ToggleMusicOffSoundOn : ToggleState
{
	protected override void applyLogic()
	{
		AudioManager.instance.isMusicMuted = true;
		AudioManager.instance.isSoundMuted = false;
	}
	
	public override bool isCurrentState()
	{
		return AudioManager.instance.isMusicMuted && !AudioManager.instance.isSoundMuted;
	}
}
