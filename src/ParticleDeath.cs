/*
 * Shows death particles from one of two shared pools.
 */
using UnityEngine;

public class ParticleDeath : AbstractDeath
{
    [SerializeField]
    [Header("Mutually exclusive styles")]
    private UvFrame.frameType particlesType;
    [SerializeField]
    [Header("Vertex color")]
    private bool singleColor;
    [SerializeField]
    private Color32 m_color = Color.white;

    public override void die(bool _visualOnly = false)
    {
        // Single-colour mode uses the tinted pool and ignores particlesType. Otherwise the
        // frame-type pool is used and m_color is not applied. Both run even for visual-only
        // deaths.
        if (singleColor)
        {
            DeathParticlesSingleColor.execute(transform.position, transform.rotation, m_color);
        }
        else
        {
            DeathParticlePool.Execute(particlesType, transform.position, transform.rotation);
        }

    }
}
