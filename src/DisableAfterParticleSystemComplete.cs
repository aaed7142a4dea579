/*
 * Deactivates this object once its particle system is no longer alive. It checks every
 * checkinterval seconds of unscaled time, so a time scale of zero does not delay the check.
 */
using UnityEngine;

public class DisableAfterParticleSystemComplete : MonoBehaviour {
	[SerializeField] private ParticleSystem m_particles;
	public float checkinterval = 0.2f;
	private float nextCheck;

	/// <summary>
	/// Reset runs in the editor; Start repeats the lookup if the reference is still empty.
	/// </summary>
	void Reset() {
		m_particles = gameObject.GetComponent<ParticleSystem> ();
	}

	void Start() {
		if (m_particles == null) {
			m_particles = gameObject.GetComponent<ParticleSystem>();
		}
	}

	void OnEnable() {
		nextCheck = checkinterval + Time.unscaledTime;
	}

	void Update() {
		if (Time.unscaledTime > nextCheck) {
			nextCheck = Time.unscaledTime + checkinterval;
            if (!m_particles.IsAlive()) {
                gameObject.SetActive(false);
            }
		}
	}
}
