using UnityEngine;

public class ExplosionDeath2 : AbstractDeath
{
    private const string effectName = "NukeMini";

    /// <summary>
    /// Visual-only deaths show no effect.
    /// </summary>
    public override void die(bool _visual = false)
    {
        if (_visual)
        {
            return;
        }

        EffectLibrary.getObject(effectName, transform.position, transform.rotation, false);
    }
}
