/*
 * Damages every body in the scaled sphere on the impact layers and pushes it outward from its own
 * nearest bounds point, with the force faded by distance through forceFallof. It then plays the
 * hit sound if anything overlapped and raises ApplyingDamage.
 */
using System.Collections.Generic;
using UnityEngine;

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
            Rigidbody body = hitcolliders[i].attachedRigidbody;
            if (body != null && hitBodies.Add(body))
            {
                ApplyDamage(body, _fallof, maxDamage);

                // Example: getForce of 10, forceFallof Soft and a distance ratio of 0.5 give
                // Lerp(0.25, 1, 0.5) * 10 = 6.25.
                float bodyForce = Fallof.getFallOffToValue(forceFallof, getPositionFalloff(body), getForce(body));

                if (bodyForce > minForceValue)
                {
                    Vector3 forcePosition = getForcePosition(body);

                    Vector3 forcedirection = (body.transform.position - forcePosition).normalized;

                    // The minimum is applied after normalizing, so (1, 0, 0) becomes (1, 0.2, 0)
                    // before it is scaled by the force.
                    if (forcedirection.y <= 0.2f)
                    {
                        forcedirection.y = 0.2f;
                    }

                    forcedirection = forcedirection * bodyForce;

                    if (body != null && body.gameObject.activeSelf)
                    {
                        body.AddForceAtPosition(forcedirection, forcePosition, ForceMode.VelocityChange);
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

    Vector3 getForcePosition(Rigidbody _body)
    {
        return _body.ClosestPointOnBounds(transform.position);
    }
}
