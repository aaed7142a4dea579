/*
 * A fixed ring of 10 mesh particle emitters that are reused in round-robin order. Initialize
 * instantiates the pool prefab, and its Awake builds the emitters under a parent parked far away
 * and registers the static instance. EmitParticles hands each request to the next emitter, which
 * clears whatever it was still showing. Update checks one emitter per frame, so each finished
 * emitter is deactivated within 10 frames.
 */
using UnityEngine;

public class ParticlePiecePool : MonoBehaviour 
{

	const string poolsPath = "Effects/DeathParticlePieces";
	private static readonly Vector3 storagePosition = new Vector3(-9999, -9999, -9999);

	private static ParticlePiecePool instance;
	private static ParticlePieceEmiter[] particles;
	
	public GameObject emiterPrefab;

	private GameObject poolParent;
	private int count = 10;
	private int aliveTestIndex = 0;

	void Awake()
	{
		poolParent = new GameObject("ParticlePiecePool");
		poolParent.transform.position = storagePosition;	

		instance = this;

		createEmiters(count);
	}

	private void createEmiters(int _count)
	{
		particles = new ParticlePieceEmiter[_count];

		// The loop bound is the count field, not the _count argument; the two are equal here.
		for (int i = 0; i < count; i++)
		{
			var clone = GameObject.Instantiate(emiterPrefab);
			clone.transform.parentAndReset(poolParent.transform);

			particles[i] = clone.GetComponent<ParticlePieceEmiter>();
		}
	}

	void Update()
	{
		aliveTestIndex++;
		aliveTestIndex = aliveTestIndex % count;
		particles[aliveTestIndex].aliveTest();
	}

	private int current = 0;

	/// <summary>
	/// The index is incremented before use, so the first emitter handed out is index 1, then 2,
	/// wrapping 9 to 0.
	/// </summary>
	private ParticlePieceEmiter getNext()
	{
		current++;
		current = current % count;
		return particles[current];
	}

	public static void EmitParticles(ParticlePieceInstruction _instruction, Vector3 _position, Quaternion _rotation)
	{
		instance.getNext().Emit(_instruction, _position, _rotation);
	}

	public static void Initialize()
	{
		ResourcesHelper.LoadAndInstantiate(poolsPath);
	}
}
