/*
 * Damages bodies swept by a capsule that runs forward from this object and is cast downward by its
 * local height. It then pushes each damaged body outward and upward from a child named ForcePoint.
 * The capsule length follows scale z and doubles with SuperSize through the RecalculateSectors
 * override. A push needs ApplyDamage to report a hit and the faded force to exceed minForceValue.
 */
using System.Collections.Generic;
using UnityEngine;

public class VerticalLineDamagePoint : DamagePoint
{
    [SerializeField]
    FallofType forceFallof;

    float height;

    float lenght;

    [SerializeField]
    float additionalUpVector = 2f;

    [SerializeField]
    float minimumUpVector = 0.3f;

    public override void Awake()
    {

        lenght = transform.localScale.z * 2;
        height = transform.localPosition.y;

        // base.Awake calls the RecalculateSectors override, which sets lenght again. ForcePoint is
        // assigned afterwards because base.Awake sets it to this transform.
        base.Awake();

        ForcePoint = transform.FindChild("ForcePoint").transform;
    }

    public override void RecalculateSectors()
    {
        // Example: a scale z of 3 gives a length of 6, or 12 while SuperSize doubles it.
        lenght = transform.localScale.z * 2 * sizemulitplier;
        base.RecalculateSectors();
    }

    public override void ApplyForces(int maxDamage, FallofType _fallof)
    {
        Vector3 point1 = transform.position;
        Vector3 point2 = transform.position + transform.forward * lenght;

        RaycastHit[] hitcolliders = Physics.CapsuleCastAll(point1, point2, radius, transform.up * -1f, height, impactCollisionMask);

        if (hitcolliders.Length > 0)
        {
            dispatchAudioEffect();
        }

        // A body with several colliders in the sweep is hit once.
        HashSet<Rigidbody> hitBodies = new HashSet<Rigidbody>();
        for (int i = 0; i < hitcolliders.Length; i++)
        {
            Rigidbody body = hitcolliders[i].collider.attachedRigidbody;
            if (body != null && hitBodies.Add(body))
            {
                if (ApplyDamage(body, _fallof, maxDamage))
                {

                    float bodyForce = Fallof.getFallOffToValue(forceFallof, getPositionFalloff(body), getForce(body));

                    if (bodyForce > minForceValue)
                    {
                        Vector3 forcePosition = getForcePosition(body);

                        Vector3 forcedirection = (body.transform.position - forcePosition).normalized;

                        // Example: direction (0.6, -0.8, 0) with the default lift of 2 becomes
                        // (0.6, 1.2, 0). The 0.3 minimum only matters when the lift is set lower.
                        forcedirection.y += additionalUpVector;

                        if (forcedirection.y < minimumUpVector)
                        {
                            forcedirection.y = minimumUpVector;
                        }

                        Vector3 FinalForce = forcedirection * bodyForce;

                        if (body != null && body.gameObject.activeSelf)
                        {
                            body.AddForceAtPosition(FinalForce, forcePosition, ForceMode.VelocityChange);
                        }
                    }
                }
            }
        }

        dispatchApplyDamageEvent();
    }

    Vector3 getForcePosition(Rigidbody _body)
    {
        return _body.ClosestPointOnBounds(ForcePoint.position);
    }
}
