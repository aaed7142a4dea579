using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Radial hit: pushes each body outward from its closest point to the center, with a minimum lift.
/// </summary>
public class SphericalDamagePoint : DamagePoint
{
    [SerializeField]
    FallofType forceFallof;

    public override void ApplyForces(int maxDamage, FallofType _fallof)
    {
        Collider[] hitcolliders = Physics.OverlapSphere(transform.position, radius, impactCollisionMask);
        // A body with several colliders in range is hit once.
        HashSet<Rigidbody> hitBodies = new HashSet<Rigidbody>();
        for (int i = 0; i < hitcolliders.Length; i++)
        {
            Rigidbody c = hitcolliders[i].attachedRigidbody;
            if (c != null && hitBodies.Add(c))
            {
                ApplyDamage(c, _fallof, maxDamage);

                // Force falls off with distance by forceFallof independently of the damage
                // falloff.
                float forcexx = Fallof.getFallOffToValue(forceFallof, getPositionFalloff(c), getForce(c));

                if (forcexx > minForceValue)
                {
                    Vector3 forcePoi = getForceDirection(c);

                    Vector3 forcedirection = (c.transform.position - forcePoi).normalized;

                    // Any direction with y of 0.2 or less is lifted to exactly 0.2.
                    if (forcedirection.y <= 0.2f)
                    {
                        forcedirection.y = 0.2f;
                    }

                    forcedirection = forcedirection * forcexx;

                    if (c != null && c.gameObject.activeSelf)
                    {
                        c.AddForceAtPosition(forcedirection, forcePoi, ForceMode.VelocityChange);
                    }
                }
            }
        }

        if (hitcolliders.Length > 0)
        {
            dispatchAudioEffect();
        }

        dispatchApplyDamageEvent();
    }

    Vector3 getForceDirection(Rigidbody _body)
    {
        return _body.ClosestPointOnBounds(transform.position);
    }
}
