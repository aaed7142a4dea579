/*
 * Drops collectable powerups and coins where destroyed props were, based on how many props have
 * been destroyed since the game started. onGameStart resets the counters, draws the first powerup
 * and coin thresholds and subscribes spawnBoost to BaseProp.PropDestroyed; onGameEnd unsubscribes
 * it. Each destroyed prop increments propCount, and when it equals a threshold, a prefab is
 * spawned and that threshold moves forward by a new random gap. Powerup prefabs are loaded by name
 * in Awake, and a ShuffleBag of their indices picks which one appears next. The static counters
 * are shared by every instance.
 */
using UnityEngine;

public class BouncyPowerupSpawner : MonoBehaviour 
{
	/// <summary>
	/// Resource names for the powerup prefabs; each index here is the index stored in the shuffle
	/// bag and in prefabs.
	/// </summary>
	private readonly static string[] boostNameArray = new string[] 
	{"CollectablePowerUpTime",
	 "CollectablePowerUpize",
	 "CollectablePowerUpSpeed",
		"CollectablePowerUpDisco",
	 "CollectablePowerUpStarMode"};

	private ShuffleBag<int> powerups; 
	
	/// <summary>
	/// Freeze time lasts POWERUPS_BASE_DURATION plus POWERUPS_UPGRADE_STEP per duration level, so
	/// level 3 gives 5 + 3 = 8 seconds.
	/// </summary>
	public const float POWERUPS_BASE_DURATION = 5f; //seconds
	public const float POWERUPS_UPGRADE_STEP = 1f;
	
	/// <summary>
	/// Bounds of the gap, in destroyed props, between powerups, before density is subtracted.
	/// </summary>
	private static int minAddition = 200;
	private static int maxAddition = 300;	
	
	private static int minCoinAddition = 100;
	private static int maxCoinAddition = 150;

	public static int propCount = 0;

	private static int nextIn = 0;
	private static int nextCoinIn = 0;

	private static GameObject[] prefabs;
	private static GameObject  coinPrefab;



	/// <summary>
	/// Each density step shortens the powerup gap by removeValue (20) props.
	/// </summary>
	public static int generalPowerupsDensity = 0;
	private int removeValue = 20;

	void Awake()
	{
		prefabs = new GameObject[boostNameArray.Length];
		powerups = new ShuffleBag<int>(removeValue);

		for (int i = 0; i < boostNameArray.Length; i++)
		{
			prefabs[i] = (GameObject)Resources.Load(boostNameArray[i]);

			// Each powerup index goes into the bag once.
			powerups.Add(i, 1);
		}

		powerups.shuffleAll();

		coinPrefab = (GameObject)Resources.Load("CollectableCoin");

		// Subscribed once for the object's lifetime and removed in OnDestroy.
		GameModule.gameStarting += onGameStart;
		GameModule.gameEnded += onGameEnd;
	}

	void onGameStart()
	{
		propCount = 0;
		nextIn = 0;
		nextCoinIn = 0;

		// Random.Range over ints excludes its maximum, so at density 0 the first powerup comes
		// after 200 to 299 props, and at density 2 after 160 to 259.
		nextIn += Random.Range(minAddition - removeValue * generalPowerupsDensity, maxAddition - removeValue * generalPowerupsDensity);
		nextCoinIn += Random.Range(minCoinAddition, maxCoinAddition);

		// Removing before adding keeps spawnBoost from being subscribed twice when games start
		// more than once.
		BaseProp.PropDestroyed -= spawnBoost;
		BaseProp.PropDestroyed += spawnBoost;
	}

	void onGameEnd()
	{
		BaseProp.PropDestroyed -= spawnBoost;
	}

	void OnDestroy()
	{
		GameModule.gameStarting -= onGameStart;
		GameModule.gameEnded -= onGameEnd;
		BaseProp.PropDestroyed -= spawnBoost;
	}

	void spawnBoost(BaseProp _prop)
	{
		propCount++;
		
		// An exact equality test, so each threshold fires once, and then it is advanced. For
		// example, with nextIn at 250 the 250th prop spawns a powerup, and at density 0 the next
		// one lands between 450 and 549.
		if(propCount == nextIn)
		{
			nextIn += Random.Range(minAddition - removeValue * generalPowerupsDensity , maxAddition - removeValue * generalPowerupsDensity );
			
			// hasActivePowerup returns false, so each threshold reached spawns a powerup.
			if(!hasActivePowerup())
			{		
				instantiate(prefabs[powerups.getNext()], _prop.transform.position);
			}
		}

		// Coins use their own counter, so one prop can yield both a powerup and a coin.
		if(propCount == nextCoinIn)
		{
			nextCoinIn += Random.Range( minCoinAddition , maxCoinAddition);
			instantiate(coinPrefab, _prop.transform.position);
		}
	}

	/// <summary>
	/// Spawns one unit above the prop and throws the object with a random impulse and spin, and
	/// plays the appear sound for coins too.
	/// </summary>
	void instantiate(GameObject _prefab, Vector3 _point)
	{	
		AudioManager.playEffect(AudioID.PowerupAppear);
				
		Vector3 position = _point + Vector3.up;

		GameObject PowerUpObject = GameObject.Instantiate(_prefab, position, Quaternion.identity);
		
		Rigidbody rb = PowerUpObject.GetComponent<Rigidbody>();
		
		// A mostly upward direction with some sideways and forward spread; normalizing it makes
		// the launch strength depend only on the 28–32 factor.
		Vector3 force = new Vector3(Random.Range(-0.8f, 0.8f), Random.Range(0.3f, 1f), Random.Range(0.0f, 0.2f));
		
		force = force.normalized;

		force = force * Random.Range(28f, 32f);
		
		rb.AddForce(force, ForceMode.Impulse);
		
		// Each torque axis gets 0–360, scaled by 40–60, as an impulse in local space.
		rb.AddRelativeTorque(new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)) * Random.Range(40f, 60f),  ForceMode.Impulse); 
	}

	bool hasActivePowerup()
	{
		return false;
	}
}
