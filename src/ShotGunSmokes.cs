/*
 * Plays the shotgun smoke effect each time the assigned DamagePoint raises ApplyingDamage. The
 * field must be set before Start.
 */
using UnityEngine;

public class ShotGunSmokes : MonoBehaviour
{

    public DamagePoint m_damagePoint;

    void Start()
    {
        m_damagePoint.ApplyingDamage += blastIt;
    }

    void OnDestroy()
    {
        if (m_damagePoint != null)
        {
            m_damagePoint.ApplyingDamage -= blastIt;
        }
    }

    void blastIt()
    {
        ShotGunSmoke.Run();
    }
}
