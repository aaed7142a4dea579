/*
 * Damages each active body within the scaled radius on the impact layers and, if affectPhysics is
 * set, throws it with an upward-biased explosion impulse that reaches 1.6 times the radius. It
 * then plays the hit sound if anything overlapped and raises ApplyingDamage.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplosionDamagePoint : DamagePoint
{

    [SerializeField]
    bool affectPhysics = true;

    public override void ApplyForces(int damage, FallofType _fallof)
    {
        Collider[] hitcolliders = Physics.OverlapSphere(transform.position, radius, impactCollisionMask);
        // A body with several colliders in range is hit once.
        HashSet<Rigidbody> hitBodies = new HashSet<Rigidbody>();
        foreach (Collider c in hitcolliders)
        {
            Rigidbody body = c.attachedRigidbody;
            if (body != null && body.gameObject.activeSelf && hitBodies.Add(body))
            {
                ApplyDamage(body, _fallof, damage);

                // activeSelf is checked again, so a body switched off during ApplyDamage gets no
                // push.
                if (affectPhysics && body.gameObject.activeSelf)
                {
                    float bodyForce = getForce(body, force);

                    if (bodyForce > minForceValue)
                    {
                        Vector3 explosionPosition = transform.position;
                        // The origin height is fixed at 0.3 whatever this object's height.
                        explosionPosition.y = 0.3f;
                        body.AddExplosionForce(bodyForce, explosionPosition, radius * 1.6f, 2f, ForceMode.Impulse);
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
}
