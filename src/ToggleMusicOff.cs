/// <summary>
/// A toggle state that mutes only music and is active while music is muted.
/// </summary>
public class ToggleMusicOff : ToggleState
{
    protected override void applyLogic()
    {
        AudioManager.instance.isMusicMuted = true;
    }
	
    public override bool isCurrentState()
    {
        return AudioManager.instance.isMusicMuted;
    }
}
