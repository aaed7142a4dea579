/*
 * Lets any code fire particles from one scene particle system through a static call. Awake stores
 * the system, so burst works only after that Awake, and the last instance to wake wins.
 */
using UnityEngine;

public class CoinParticleBurst : MonoBehaviour 
{
	#region Private variables

	private static ParticleSystem system;

	#endregion

	#region Inspector variables

	[SerializeField] private ParticleSystem m_system;

	#endregion

	#region Mono Behaviour Methods

	void Awake()
	{
		system = m_system;
	}
	
	#endregion

	#region Public static methods

	public static void burst()
	{
		// Emits ten particles at once.
		system.Emit(10);
	}

	#endregion
}
