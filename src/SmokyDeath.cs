/*
 * Creates smoke at this object's x and z at height 3, even for visual-only deaths.
 */
using UnityEngine;

public class SmokyDeath : AbstractDeath
{
    public override void die(bool _visualOnly = false)
    {
        var smokePosition = new Vector3(
            transform.position.x, 3f, transform.position.z);

        EffectLibrary.CreateSmoke(smokePosition);
    }
}
