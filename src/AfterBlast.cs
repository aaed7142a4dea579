/*
 * Plays a visual effect a set delay after the DamagePoint on the same object raises
 * ApplyingDamage. Start hooks blastIt to that event, and blastIt starts the explode coroutine,
 * which spawns the named effect either from the pool or as a new object.
 */
using UnityEngine;
using System.Collections;

public class AfterBlast : MonoBehaviour
{

    [SerializeField]
    private float blastDelay;

    DamagePoint m_damagePoint;

    public bool pooled;

    public bool alignToDamagePoint;

    [SerializeField]
    string effectName = "HammerExplosion";

    void Start()
    {
        m_damagePoint = transform.GetComponent<DamagePoint>();

        if (m_damagePoint == null)
        {
            // Without a DamagePoint there is nothing to listen to, so only this component is
            // removed, and OnDestroy then finds the field null.
            Destroy(this);
            return;
        }

        m_damagePoint.ApplyingDamage += blastIt;
    }

    void OnDestroy()
    {
        if (m_damagePoint != null)
        {
            m_damagePoint.ApplyingDamage -= blastIt;
        }
    }

    IEnumerator explode()
    {
        // Read before the delay, so the effect appears where the object was when damage was
        // applied, with the height then fixed at 1.
        Vector3 position = transform.position;

        yield return new WaitForSeconds(blastDelay);
        position.y = 1;

        Quaternion rotation = Quaternion.identity;

        if (alignToDamagePoint)
        {
           rotation = m_damagePoint.transform.rotation;
        }

        if (pooled)
        {
            EffectLibrary.emitPooled(effectName, position);
        }
        else
        {
            EffectLibrary.getObject(effectName, position, rotation, true);
        }
    }

    void blastIt()
    {
        StartCoroutine(explode());
    }
}
