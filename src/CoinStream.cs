/*
 * Spawns a stream of coins and publishes the path they follow. Awake captures the origin, target
 * and a sideways offset vector into static properties that every coin reads at spawn.
 * playFromStart starts a coroutine that creates COIN_COUNT coins with a micro wait between them.
 * Disabling the object stops any unfinished spawning.
 */
using UnityEngine;
using System.Collections;

public class CoinStream : MonoBehaviour 
{
	#region Constants
	
	public const int COIN_COUNT = 25;
	private const float NORMAL_MAGNITUDE = 0.2f;
	
	#endregion

	#region Static public properties

	public static Vector3 originPosition { get; private set; }
	public static Vector3 targetPosition { get; private set; }
	public static Vector3 perpendicular { get; private set; }

	#endregion

	#region Inspector variables

	[SerializeField] private Transform m_origin;
	[SerializeField] private Transform m_target;

	#endregion

	#region Mono Behaviour Methods
	
	void Awake()
	{
		initialize();
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	#endregion

	#region Public methods

	[ContextMenu("Spawn coins")]
	public void playFromStart()
	{
		StartCoroutine(spawnCoins());
	}

	#endregion

	#region Private methods

	private IEnumerator spawnCoins()
	{
		int spawnCount = COIN_COUNT;

		while(spawnCount > 0)
		{
			CoinStreamCoin.create(gameObject);
			yield return ValvorioYielders.waitSecondsMicro;
			spawnCount--;
		}
	}

	private void initialize()
	{
		// The positions are captured once, so moving the transforms afterwards does not change the
		// path.
		originPosition = m_origin.position;
		targetPosition = m_target.position;
		m_origin.LookAt(m_target);
		// LookAt turns the origin's forward axis toward the target, which leaves its up axis at
		// right angles to the path. Negated and scaled to 0.2, that axis becomes the offset the
		// coins bow along.
		perpendicular = -1f * m_origin.up * NORMAL_MAGNITUDE;
	}

	#endregion
}
