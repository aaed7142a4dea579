/*
 * On a real death, spawns the MonitorEffect effect here; visual-only deaths spawn nothing.
 */
using UnityEngine;

public class ExplosionDeath : AbstractDeath
{
    public override void die(bool _visualOnly = false)
    {
        if (_visualOnly)
        {
            return;
        }

        EffectLibrary.getObject("MonitorEffect", transform.position, transform.rotation, false);
    }
}
