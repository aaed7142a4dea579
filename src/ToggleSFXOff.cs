/// <summary>
/// A toggle state that mutes both sound and music, yet counts as active whenever sound alone is
/// muted.
/// </summary>
public class ToggleSFXOff : ToggleState
{
    protected override void applyLogic()
    {
        AudioManager.instance.isSoundMuted = true;
        AudioManager.instance.isMusicMuted = true;
    }
	
    public override bool isCurrentState()
    {
        return AudioManager.instance.isSoundMuted;
    }
}
