/*
 * Base for weapon hit zones: it turns the weapon's mass, speed, radius and force into per-body
 * damage and push values, and raises ApplyingDamage for listeners. Subclasses override ApplyForces
 * to gather bodies in their own shape, then call ApplyDamage, getForce and the falloff helpers.
 * The radius follows transform scale and doubles while SuperSize is on. Overrides of Awake and
 * OnDestroy must call the base versions to keep those subscriptions paired.
 */
using UnityEngine;

public class DamagePoint : MonoBehaviour
{

    #region events


    public event System.Action ApplyingDamage;

    #endregion

    [SerializeField]
    protected float massOfweapon;
    [SerializeField]
    protected float velocityOfWeapon;

    [SerializeField]
    protected float radius;
    [SerializeField]
    protected float force = 10f;

    protected float maxSqr;
    protected UnityEngine.Vector3 transformFixedPosition;
    protected Transform ForcePoint;

    protected int damageCollisionMask = 1 << 13;
    protected int impactCollisionMask = (1 << 13) | (1 << 14) | (1 << 20);

    private AudioID attackhitAudioName;

    public static LayerMask defaultDamageCollisionMask = 1 << 13;

    public static float minForceValue = 0.1f;

    protected int sizemulitplier = 1;

    public virtual void Awake()
    {
        ForcePoint = transform;
        transformFixedPosition = Vector3.zero;
        RecalculateSectors();
        SuperSize.BonusSizeStarted += onDoubleSizeStart;
        SuperSize.BonusSizeEnded += onDoubleSizeEnd;
    }

    /// <summary>
    /// Covers a DamagePoint created while SuperSize is already active, since the start event has
    /// already fired by then.
    /// </summary>
    void Start()
    {
        if (SuperSize.isEnabled)
        {
            onDoubleSizeStart();
        }
    }

    void onDoubleSizeStart()
    {
        sizemulitplier = 2;
        RecalculateSectors();
    }

    void onDoubleSizeEnd()
    {
        sizemulitplier = 1;
        RecalculateSectors();
    }

    public virtual void RecalculateSectors()
    {
        // Example: a scale x of 4 gives radius 2, or 4 while doubled, so maxSqr is 4 or 16.
        radius = transform.localScale.x / 2 * sizemulitplier;
        maxSqr = radius * radius;
    }

    /// <summary>
    /// The body's share of the weapon's momentum, then scaled by layer. Weapon mass 10 and speed 20
    /// against a body of mass 30 give 200 / 40 = 5.
    /// </summary>
    public float getCollisionForce(Rigidbody _body)
    {
        float velocityForce = ((massOfweapon * velocityOfWeapon) / (_body.mass + massOfweapon));
        return getForce(_body, velocityForce);
    }

    public static float getForce(Rigidbody _rigidbody, float _force)
    {
        if (_rigidbody.gameObject.layer == 14)
        {
            return _force / 2f;//half of the force for a simple enemy.
        }

        // Layer 20 gets a fifth of the force, capped at 250: 1500 becomes 300 and then 250.
        if (_rigidbody.gameObject.layer == 20)
        {
            _force = _force / 5f;
            return Mathf.Clamp(_force, 0, 250f);
        }

        return _force;
    }

    public float getForce(Rigidbody _rigidbody)
    {
        float velocityForce = ((massOfweapon * velocityOfWeapon) / (_rigidbody.mass + massOfweapon));
        return DamagePoint.getForce(_rigidbody, velocityForce);
    }

    public void setAttackAudioWeaponName(AudioID _id)
    {
        attackhitAudioName = _id;
    }

    public virtual void ApplyForces(int maxDamage, FallofType _falloff)
    {
    }

    protected virtual bool ApplyDamage(Rigidbody _rigidbody, FallofType _falloff, int _maxDamage)
    {
        if (_falloff == FallofType.Constant)
        {
            return ApplyConstantDamage(_rigidbody, _maxDamage);
        }

        return ApplyLinearDamage(_rigidbody, _maxDamage, _falloff);
    }

    protected void dispatchAudioEffect()
    {
        AudioManager.playEffect(attackhitAudioName);
    }

    protected void dispatchApplyDamageEvent()
    {
        if (ApplyingDamage != null)
        {
            ApplyingDamage();
        }
    }

    protected bool ApplyConstantDamage(Rigidbody _rigidbody, int damage)
    {
        return ApplyDamages(_rigidbody, damage);
    }

    /// <summary>
    /// Returns the health component's result. A body without one counts as hit only when it is on
    /// layer 14.
    /// </summary>
    bool ApplyDamages(Rigidbody _rigidbody, int damage)
    {
        AbstractHealth health = _rigidbody.GetComponent<AbstractHealth>();

        if (health == null)
        {
            return _rigidbody.gameObject.layer == 14;
        }

        return health.changeHealthBy(-damage);
    }

    protected bool ApplyLinearDamage(Rigidbody _rigidbody, int _damage, FallofType _falloff)
    {
        return ApplyLinearDamage(_rigidbody, getPositionFalloff(_rigidbody), _damage, _falloff);
    }

    /// <summary>
    /// Lerps from full damage toward the falloff share by the distance ratio. With 100 damage, Hard
    /// (0.75) and a ratio of 0.25, Lerp(100, 75, 0.25) = 93.75, rounded to 94. Lerp clamps the
    /// ratio, so bodies beyond the radius take the full falloff share.
    /// </summary>
    protected bool ApplyLinearDamage(Rigidbody _rigidbody, float fallof, int _damage, FallofType _type)
    {
        float fallofMulti = Fallof.getFallofMultiplier(_type) * _damage;
        float result = Mathf.Lerp(_damage, fallofMulti, fallof);

        return ApplyDamages(_rigidbody, Mathf.RoundToInt(result));
    }

    /// <summary>
    /// The squared distance from ForcePoint to the body's bounds, divided by maxSqr: 0 at contact
    /// and 1 at the radius. A body 1 unit away with radius 2 gives 1 / 4 = 0.25.
    /// </summary>
    protected float getPositionFalloff(Rigidbody _rigidbody)
    {
        float sqrDistance = UnityEngine.Vector3.SqrMagnitude(ForcePoint.position - _rigidbody.ClosestPointOnBounds(ForcePoint.position));

        return sqrDistance / maxSqr;
    }

    public virtual void OnDestroy()
    {
        SuperSize.BonusSizeStarted -= onDoubleSizeStart;
        SuperSize.BonusSizeEnded -= onDoubleSizeEnd;
    }
}
