/*
 * A trigger volume that follows the moving wall and removes whatever enters it. Each frame it sits
 * at origin plus WallMovement.movement and publishes that position in the static wposition.
 * Objects with health die, pooled objects go back to their pool, and anything else with a
 * rigidbody is destroyed. A player-layer collider also reports a wall death. On a load transition,
 * the volume snaps back to origin.
 */
using UnityEngine;

public class ObjectDestroyer : MonoBehaviour 
{

	const int PLAYER_LAYER = 10;

	static Vector3 origin = Vector3.zero;

	public static Vector3 wposition;

	private static ObjectDestroyer instance;

	private const string PREFAB_PATH = "ObjectCleaner";

	void Awake()
	{
		instance = this;
		
		// Removing before adding prevents a duplicate subscription.
		ValvorioGame.loadTransitionEvent -= reset;
		ValvorioGame.loadTransitionEvent += reset;

		reset();
	}

	void OnTriggerEnter (Collider _col)
	{
		var attachedRigidbody = _col.attachedRigidbody;

		if (attachedRigidbody != null) 
		{
			var health = attachedRigidbody.GetComponent<AbstractHealth>();
			var pooled = attachedRigidbody.GetComponent<Pooled>();

			// Order of preference: health first, then pooling, and destroying only as a fallback.
			// Colliders without an attached rigidbody are left alone.
			if(health != null)
			{
				health.die(true);
			}
			else if(pooled != null)
			{
				pooled.returnToPool();
			}
			else
			{
				Destroy(attachedRigidbody.gameObject);
			}
		}

		// Checked separately from the removal above, so a player collider can both die through its
		// health and raise PlayerDeath.
		if(_col.gameObject.layer == PLAYER_LAYER)
		{
			ValvorioAnalytics.latestCauseOfDeath = ValvorioAnalytics.CauseOfDeath.Wall;
			EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
			// die
		}
	}

	void Update ()
	{
		transform.position  = wposition =  origin + WallMovement.movement; 
	}
	
	void OnDestroy()
	{
		ValvorioGame.loadTransitionEvent -= reset;
		instance = null;
	}

	/// <summary>
	/// The spawned prefab's Awake makes it the current instance.
	/// </summary>
	public static void create()
	{
		ResourcesHelper.LoadAndInstantiate(PREFAB_PATH, origin, Quaternion.identity);
	}

	private void reset()
	{
		instance.transform.position = origin;
	}
}
