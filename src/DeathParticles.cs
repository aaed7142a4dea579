/*
 * Caps the particle count of the child particle system when a positive maximum is given; zero
 * leaves it unchanged.
 */
using UnityEngine;

public class DeathParticles : MonoBehaviour 
{	
    public void setFrame(UvFrame.frameType _frame, int _maxCount = 0)
    {
        ParticleSystemRenderer renderer = gameObject.GetComponentInChildren<ParticleSystemRenderer>();
        Mesh cachedMesh = renderer.mesh;
        renderer.mesh = cachedMesh;

        if (_maxCount > 0)
        {
			renderer.GetComponent<ParticleSystem>().maxParticles = _maxCount;
        }
    }
}
