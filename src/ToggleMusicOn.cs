/// <summary>
/// A toggle state that unmutes music and is active while music is unmuted.
/// </summary>
public class ToggleMusicOn : ToggleState
{
	protected override void applyLogic()
	{
		AudioManager.instance.isMusicMuted = false;
	}

	public override bool isCurrentState()
	{
		return !AudioManager.instance.isMusicMuted;
	}
}
