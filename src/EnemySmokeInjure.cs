/*
 * Turns smoke emission on when damaged and off when healed; Update hides the particle object once
 * the remaining particles have died out.
 */
using UnityEngine;

public class EnemySmokeInjure : EnemyInjureEffect
{
	[SerializeField]
	private ParticleSystem m_particles;

	private ParticleSystem.EmissionModule emission;
	public override void Reset()
	{
		m_particles = gameObject.GetComponent<ParticleSystem>();
		base.Reset();
	}

	protected override void Awake()
	{
		// Cached before base.Awake hides the object; the module writes through to the particle
		// system, so setting enabled on this copy works.
		emission = m_particles.emission;
		base.Awake();
	}

	protected override void onDamageTaken(int _value)
	{
		m_particles.gameObject.SetActive(true);
		emission.enabled = true;
	}

	protected override void onHealed()
	{
		emission.enabled = false;
	}

	private void Update()
	{
		// After healing, particles fade out, and IsAlive turns false once the last one is gone.
		if (!m_particles.IsAlive())
		{
			m_particles.gameObject.SetActive(false);
		}
	}
}
