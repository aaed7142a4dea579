/*
 * Enables particle emission when a game starts, disables it on exit, and toggles it with the E
 * key.
 */
using UnityEngine;

public class DisableAndCleanParticlesOnGameEnd : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem m_system;
	private ParticleSystem.EmissionModule emission;
	void Reset () 
	{
		m_system = gameObject.GetComponent<ParticleSystem>();
	}

	void Awake()
	{
		GameModule.gameStarting += onGameStart;
		GameModule.exitGame += onGameEnd;
		// Cached once; the module struct still writes through to the system.
		emission = m_system.emission;
	}

	private void onGameStart()
	{
		emission.enabled = true;
	}

	private void onGameEnd()
	{
		emission.enabled = false;
	}

	void Update () 
	{
		if( Input.GetKeyUp( KeyCode.E ) ) {
			emission.enabled = !emission.enabled;
		}
	}
}
