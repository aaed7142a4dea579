/*
 * Keeps one pooled death particle system for each UvFrame.frameType value, keyed by the enum's
 * integer value. Awake builds the pool from a single prefab, configures each copy for its frame
 * type, and parks it inactive at a far-off storage position under a "DeathParticles" parent.
 * Execute is the static entry point: it moves the matching system to the given pose and either
 * restarts it or activates and plays it. Execute only works while an instance is alive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DeathParticlePool : MonoBehaviour {

	const string poolsPath = "Effects/DeathParticles/Particles";
	public void Awake()
	{
		poolParent = new GameObject("DeathParticles");
		poolParent.transform.position = storagePosition;

		instance = this;
		pools = new Dictionary<int, DeathParticles>();

		// The pool gets one entry for each declared value of the enum.
		var uvframes = Enum.GetValues(typeof(UvFrame.frameType)) as UvFrame.frameType[];

		foreach (var f in uvframes)
		{
			addItem(f);
		}
	}

    private void addItem(UvFrame.frameType _type)
    {
		// Every frame type clones the same prefab, and setFrame tells them apart.
		var prefab = LoadPrefab();
		var particles =  InstantiateElement(prefab);

		var deathParticles = particles.AddComponent<DeathParticles>();

		deathParticles.setFrame(_type, maxParticleCount);

		// Dictionary.Add throws if two enum values share the same integer.
		pools.Add((int)_type, deathParticles);

		particles.transform.parent = poolParent.transform;
		particles.transform.position = storagePosition;

		// Kept inactive until Execute first plays it.
		particles.gameObject.SetActive(false);
    }

	private int maxParticleCount = 50;

	/// <summary>
	/// Far off-screen, so parked systems are out of view.
	/// </summary>
	private static readonly Vector3 storagePosition = new Vector3(-9999, -9999, -9999);

	private static DeathParticlePool instance;
	
	private GameObject poolParent;

	private Dictionary<int, DeathParticles> pools; 

	void OnDestroy()
	{
		instance = null;
	}

	private GameObject LoadPrefabAs(string _prefabname, string _name)
	{
		return (GameObject)Resources.Load(poolsPath + _prefabname);
    } 

	private GameObject LoadPrefab()
	{
		return (GameObject)Resources.Load(poolsPath);
	}

    /// <summary>
    /// A missing instance makes this a no-op. The dictionary lookup throws for a frame type not
    /// added in Awake.
    /// </summary>
    public static void Execute(UvFrame.frameType _frame, Vector3 _position, Quaternion _rotation)
    {
        if (instance != null)
        {
            var particles = instance.pools[(int)_frame];
            
            if(particles != null)
            {
                var system = particles.GetComponent<ParticleSystem>();
                
                system.transform.position = _position;
                system.transform.rotation = _rotation;

                // A system that is already playing is rewound to time 0 instead of being played
                // again, so one system serves repeated deaths of the same type.
                if(system.gameObject.activeSelf && system.isPlaying)
                {
                     system.time = 0f;
                }
                else
                {
                    system.gameObject.SetActive(true);
                    system.Play();
                }
            }
            else
            {
                Debug.Log("no such particles");
            }
        }
    }

	private GameObject InstantiateElement(GameObject _prefab)
	{
		var instance = Instantiate(_prefab, storagePosition, Quaternion.identity);

		instance.name = _prefab.name;

		return instance;
	} 
}
