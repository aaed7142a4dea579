/*
 * On a real death, spawns the NukeMini effect at this transform; visual-only deaths are skipped
 * and spawn nothing.
 */
using UnityEngine;

public class ExplosionDeath2 : AbstractDeath
{
    private const string effectName = "NukeMini";

    public override void die(bool _visualOnly = false)
    {
        if (_visualOnly)
        {
            return;
        }

        EffectLibrary.getObject(effectName, transform.position, transform.rotation, false);
    }
}
