/*
 * Moves one coin from CoinStream's origin to its target over movementDuration, bowing sideways
 * along a randomly picked curve. On arrival it destroys itself, plays a chime, fires a particle
 * burst and raises coinArrivedEvent. create loads the prefab once and adds a copy under the given
 * parent, and Start copies the stream's static path at that moment. A coin disabled before arrival
 * is destroyed silently. isDestroyed stops the destroy path from running twice.
 */
using UnityEngine;
using System;

public class CoinStreamCoin : MonoBehaviour 
{
	#region Events

	public static event Action coinArrivedEvent;

	#endregion

	#region Constants

	private const string PREFAB_PATH = "CoinStreamCoin";
	private const bool FLAG_SILENT = true;

	#endregion

	#region Static private variables

	private static GameObject prefab;

	#endregion

	#region Inspector variables

	[SerializeField] private float movementDuration = 3f;
	[SerializeField] private Transform cachedTransform;
	[SerializeField] private AnimationCurve[] deviationCurves;

	#endregion

	#region Private variables

	// assigned on spawn
	private AnimationCurve movementDeviation;
	private Vector3 originPosition;
	private Vector3 targetPosition;
	private Vector3 perpendicular;

	// assigned on move force
	private float startTime;

	// extra bookkeeping
	private bool isDestroyed;

	#endregion
	
	#region Mono Behaviour Methods

	void Reset()
	{
		cachedTransform = transform;
	}

	void Start()
	{
		initialize();
	}

	void OnDisable()
	{
		if(isDestroyed)
		{
			return;
		}

		destroy(FLAG_SILENT);
	}

	void OnDestroy()
	{
		isDestroyed = true;
	}

	/// <summary>
	/// Force the coin to move towards its target at a speed defined by the movement duration.
	/// </summary>
	void Update()
	{
		float timeElapsed = Time.time - startTime;

		// Clamping makes the last frame land exactly on the target. For example, with a 3 s
		// duration and 3.05 s elapsed, lerp is 1.
		if(timeElapsed > movementDuration)
		{
			timeElapsed = movementDuration;
		}

		float lerp = timeElapsed / movementDuration;
		// The curve value scales the 0.2-long perpendicular. A curve value of 1 at the midpoint
		// puts the coin 0.2 units off the straight line.
		Vector3 deviationNormal = movementDeviation.Evaluate(lerp) * perpendicular;
		cachedTransform.position = Vector3.Lerp(originPosition, targetPosition, lerp) + deviationNormal;

		if(lerp >= 1f)
		{
			destroy();
		}
	}

	#endregion

	#region Public static methods

	public static void create(GameObject _parent)
	{
		if(prefab == null)
		{
			// The prefab is cached in a static after the first load and shared by all later coins.
			prefab = Resources.Load<GameObject>(PREFAB_PATH);
		}

		NGUITools.AddChild(_parent, prefab);
	}

	#endregion

	#region Private methods

	private void destroy(bool _isSilent = false)
	{
		// The flag is set before Destroy so that the OnDisable Unity calls while tearing the
		// object down returns early.
		isDestroyed = true;
		Destroy(gameObject);

		if(_isSilent)
		{
			return;
		}

		AudioManager.playEffect(AudioID.CoinChing);
		CoinParticleBurst.burst();

		if(coinArrivedEvent != null)
		{
			coinArrivedEvent();
		}
	}

	private void initialize()
	{
		// Each coin gets its own curve from the array, so coins in one stream take slightly
		// different paths.
		movementDeviation = deviationCurves.getRandomFromArray();
		originPosition = CoinStream.originPosition; 
		targetPosition = CoinStream.targetPosition;
		perpendicular = CoinStream.perpendicular;

		setToOrigin();
		startTime = Time.time;
	}

	[ContextMenu("setToOrigin")]
	private void setToOrigin()
	{
		cachedTransform.position = originPosition;
	}

	/// <summary>
	/// Editor helper that places the coin at the path midpoint with its curve offset, for checking
	/// the path without playing.
	/// </summary>
	[ContextMenu("updateOnce")]
	private void updateOnce()
	{
		initialize();
		float lerp = 0.5f;
		cachedTransform.position = Vector3.Lerp(originPosition, targetPosition, lerp);

		float offset = movementDeviation.Evaluate(lerp);
		cachedTransform.position += perpendicular * offset;
	}

	#endregion
}
