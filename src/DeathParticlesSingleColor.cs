/*
 * Shows single-colour death particles from a static rotating queue of particle systems loaded from
 * resources, each capped at 80 particles. initPool fills the queue, and each execute moves the
 * front system to the death point, colours it, starts or restarts it, and puts it back at the end.
 * GameModule fills it with one system, so each death restarts that same system. After clearPool,
 * execute does nothing until initPool runs again.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeathParticlesSingleColor : MonoBehaviour
{
    private const string path = "Effects/DeathParticles/ParticlesSingleColor";
    private const int maxParticles = 80;

    private static Queue<ParticleSystem> pool;

    /// <summary>
    /// Clears the pool.
    /// Needed for reload between scenes
    /// Can cause enemies to break if not called
    /// </summary>
    public static void clearPool()
    {
        pool = null;
    }

    public static void execute(Vector3 _position, Quaternion _rotation, Color32 _color)
    {
        getNext(_position, _rotation, _color);
    }

    public static void initPool(int count)
    {
        // Replaces any earlier pool.
        pool = new Queue<ParticleSystem>();
        GameObject[] list = ResourcesHelper.LoadAndInstantiateMany(path, count);
        foreach (GameObject inst in list)
        {
            ParticleSystem mPartSys = inst.GetComponent<ParticleSystem>();
			mPartSys.maxParticles = maxParticles;

			pool.Enqueue(mPartSys);
        }
    }

    private static void getNext(Vector3 _position, Quaternion _rotation, Color32 _color)
    {
        if (pool != null && pool.Count > 0)
        {

            ParticleSystem part = pool.Dequeue();
            part.transform.position = _position;
            part.transform.rotation = _rotation;
            part.startColor = _color;
            // An active system is rewound to time 0 instead of being played again.
            if (part.gameObject.activeSelf)
            {
                part.time = 0;
            }
            else
            {
                part.gameObject.SetActive(true);
                part.Play();
            }
            pool.Enqueue(part);
        }
    }
}
