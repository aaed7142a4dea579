/*
 * Copies the saved upgrade level into the static level field of the powerup this component
 * describes, once on Awake and again after each level change.
 */
using UnityEngine;

public class CommonPowerupUpgrade : UpgradeClass
{
    protected override void Awake()
    {
        base.Awake();
        this.changed += onChanged;
        // Applies the level that base.Awake just loaded, since changed is raised only by levelUp.
        onChanged();
    }

    // Whenever this object is upgraded
    private void onChanged()
    {
        // Any other Powerup value leaves every field unchanged.
        switch (powerup)
        {
            case Powerup.Freeze:            PowerupFreeze.durationLevel = currentLevel; break;
            case Powerup.Speed:             PowerupSpeed.durationLevel = currentLevel; break;
            case Powerup.StarMode:          PowerupStarmode.durationLevel = currentLevel; break;
            case Powerup.SuperSize:         SuperSize.durationLevel = currentLevel; break;
            case Powerup.PowerupsDensity:   BouncyPowerupSpawner.generalPowerupsDensity = currentLevel; break;
            case Powerup.FrenzyDuration:    Frenzy.durationLevel = currentLevel; break;
        }
    }
}
