/*
 * A toggle state that unmutes both sound and music, yet counts as active whenever sound alone is
 * unmuted.
 */
using UnityEngine;

public class ToggleSFXOn : ToggleState
{
    protected override void applyLogic()
    {
        AudioManager.instance.isSoundMuted = false;
        AudioManager.instance.isMusicMuted = false;
    }

    public override bool isCurrentState()
    {
        return !AudioManager.instance.isSoundMuted;
    }
}
