/*
 * On a real death, spawns the Nuke2 effect at this object's x and z at height 0.5; visual-only
 * deaths spawn nothing.
 */
using UnityEngine;

public class NukeDeath : AbstractDeath
{


    public override void die(bool _visualOnly = false)
    {
        if (_visualOnly)
        {
            return;
        }

        var effectPosition = new Vector3(
            transform.position.x, 0.5f, transform.position.z);

        EffectLibrary.getObject("Nuke2", effectPosition, transform.rotation);
    }
}
