/*
 * Damages bodies on one side of the scaled sphere and pushes the damaged ones away from a child
 * named ForcePoint, biased along its forward direction. A body is pushed only when ApplyDamage
 * reports a hit and the faded force exceeds minForceValue. The hit sound plays if any collider
 * overlapped.
 */
using System.Collections.Generic;
using UnityEngine;

public class HalfSphereDamagePoint : DamagePoint
{
    [SerializeField]
    FallofType forceFallof;
    float dividerX;

    public override void Awake()
    {
        base.Awake();
        // Runs after base.Awake, which points ForcePoint at this transform, so the child replaces
        // it and getPositionFalloff measures from the child.
        ForcePoint = transform.FindChild("ForcePoint");
    }

    public override void ApplyForces(int _maxDamage, FallofType _falloff)
    {
        Collider[] hitcolliders = Physics.OverlapSphere(transform.position, radius, impactCollisionMask);
        // A body with several colliders in range is hit once.
        HashSet<Rigidbody> hitBodies = new HashSet<Rigidbody>();

        for (int i = 0; i < hitcolliders.Length; i++)
        {
            Rigidbody body = hitcolliders[i].attachedRigidbody;
            if (body != null && hitBodies.Add(body))
            {
                // Keeps only bodies whose nearest bounds point, in this object's local space, has
                // x below dividerX.
                if (transform.InverseTransformPoint(getClosestPoint(body)).x < dividerX)
                {
                    if (ApplyDamage(body, _falloff, _maxDamage))
                    {
                        float bodyForce = Fallof.getFallOffToValue(forceFallof, getPositionFalloff(body), getForce(body));

                        if (bodyForce > minForceValue)
                        {
                            Vector3 forcePosition = getForcePosition(body);

                            Vector3 forcedirection = (body.transform.position - ForcePoint.position).normalized;

                            // A direction that points level or down is given y = 0.1, so the push
                            // always has an upward part.
                            if (forcedirection.y <= 0)
                            {
                                forcedirection.y = 0.1f;
                            }

                            // The outward direction and ForcePoint's forward are summed, so a body
                            // straight ahead is pushed along forward about twice as hard.
                            // VelocityChange ignores the body's mass.
                            Vector3 FinalForce = (forcedirection + ForcePoint.forward) * bodyForce;

                            if (body != null && body.gameObject.activeSelf)
                            {
                                body.AddForceAtPosition(FinalForce, forcePosition, ForceMode.VelocityChange);
                            }
                        }
                    }
                }
            }
        }

        if (hitcolliders.Length > 0)
        {
            dispatchAudioEffect();
        }
    }

    UnityEngine.Vector3 getClosestPoint(Rigidbody _body)
    {
        return _body.ClosestPointOnBounds(transform.position);
    }

    UnityEngine.Vector3 getForcePosition(Rigidbody _body)
    {
        return _body.ClosestPointOnBounds(ForcePoint.position);
    }
}
