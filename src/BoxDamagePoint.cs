/*
 * Damages every active body within a fixed 10-unit sphere on the damage layer mask and, when
 * affectPhysics is set, pushes it along ForcePoint's forward direction. Afterwards it plays the
 * hit sound if any collider was found and raises ApplyingDamage for listeners.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxDamagePoint : DamagePoint
{

    [SerializeField]
    Vector3 additinalForceVector;

    [SerializeField]
    bool affectPhysics = true;

    public override void ApplyForces(int damage, FallofType _fallof)
    {
        Vector3 effectingPosition = transform.position;

        // The radius here is fixed at 10 rather than the scaled radius, and only
        // damageCollisionMask (layer 13) is searched.
        Collider[] hitcolliders = Physics.OverlapSphere(effectingPosition, 10f, damageCollisionMask);
        // A body with several colliders in range is hit once.
        HashSet<Rigidbody> hitBodies = new HashSet<Rigidbody>();
        foreach (Collider c in hitcolliders)
        {
            Rigidbody body = c.attachedRigidbody;
            if (body != null && body.gameObject.activeInHierarchy && hitBodies.Add(body))
            {
                ApplyDamage(body, _fallof, damage);

                if (affectPhysics)
                {
                    float bodyForce = getForce(body, getCollisionForce(body));

                    if (bodyForce > minForceValue)
                    {

                        Vector3 sourcePoint = transform.position;
                        // With y = 0, the force acts at the body's bounds point nearest ground
                        // level below this object.
                        sourcePoint.y = 0;

                        body.AddForceAtPosition(ForcePoint.forward * bodyForce, c.ClosestPointOnBounds(sourcePoint));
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
