/*
 * Creates an explosion at this object's x and z at height 0.2, for visual-only deaths as well.
 */
using UnityEngine;

public class ExplosiveDeath : AbstractDeath
{
    public override void die(bool _visualOnly = false)
    {
        var explosionPosition = new Vector3(
            transform.position.x, 0.2f, transform.position.z);

        EffectLibrary.CreateExplosion(explosionPosition);
    }
}
