/*
 * Emits single particles along the path its target moves, one every minDistance. It detaches
 * itself at Awake, and after die it destroys itself once its system has no live particles.
 */
using UnityEngine;

public class TornadoParticlesEmiter : MonoBehaviour
{
    public ParticleSystem m_system;
    private float minSqr;
    public float minDistance = 0.5f;
    public Transform target;

    private bool dying;
    private Vector3 prevPoint;

    private void Awake()
    {
        minSqr = minDistance * minDistance;
        
        transform.parent = null;
        m_system.transform.position = target.position;
        prevPoint = target.position;
    }

    public void updateParticles()
    {
        // For example, a 1.2 jump with minDistance 0.5 emits at 0.5 and 1.0, leaving 0.2 for the
        // next frame.
        while( ( prevPoint - target.position ).sqrMagnitude > minSqr )
        {
            prevPoint = Vector3.MoveTowards( prevPoint, target.position, minDistance );
            m_system.transform.position = prevPoint;
            m_system.Emit( 1 );
        }
    }

    public void die()
    {
        dying = true;
    }

    private void Update()
    {
        if( dying && !m_system.IsAlive() )
        {
            Destroy( gameObject );
        }
    }
}
