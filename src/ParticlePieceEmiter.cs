/*
 * One reusable emitter that throws mesh particles described by a ParticlePieceInstruction.
 */
using UnityEngine;

public class ParticlePieceEmiter : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem m_system;
	
	[SerializeField]
	private ParticleSystemRenderer pr;

	void Awake()
	{
		m_system = gameObject.GetComponentInChildren<ParticleSystem>();
		pr = m_system.GetComponent<Renderer>() as ParticleSystemRenderer;
	}

	public void Emit(ParticlePieceInstruction _instuction, Vector3 _position, Quaternion _rotation)
	{
        // Meshes that are not readable are skipped, and nothing is emitted.
        if(!_instuction.m_mesh.isReadable) return; 

        gameObject.SetActive(true);

		// Clears any earlier burst so a reused emitter shows only the new one.
		if(m_system.IsAlive())
		{
			m_system.Clear();
		}

		pr.mesh = _instuction.m_mesh;
		pr.sharedMaterial = _instuction.m_material;

		m_system.startLifetime = _instuction.lifetime;
		m_system.startSpeed = _instuction.speed;
		m_system.startSize = _instuction.size;

		m_system.transform.position = _position;
		m_system.transform.rotation = _rotation;
		// Scaling the system's transform sets how large the emission box is.
		m_system.transform.localScale = Vector3.one * _instuction.emissionBoxSize;

		m_system.Emit(_instuction.count);
	}

	/// <summary>
	/// Hides the emitter once all its particles are gone; the pool calls this in turn.
	/// </summary>
	public void aliveTest()
	{
		if(gameObject.activeInHierarchy && !m_system.IsAlive())
		{
			gameObject.SetActive(false);
		}
	}
}
