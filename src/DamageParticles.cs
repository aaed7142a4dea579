/*
 * Shows hit particles from a static rotating pool of particle systems loaded from resources and
 * shared by every instance. initPool must run before hits show anything, and clearPool empties it
 * between scenes. Each hit takes the front system, moves it to the hit point offset by
 * positionYFix, tints it and starts or restarts it, then puts it at the back. The pool also
 * follows the quality setting, using 5-particle bursts at low quality and 15 otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageParticles : DamageEffect
{
    /// <summary>
    /// Shared by all instances; null until initPool and again after clearPool.
    /// </summary>
    private static Queue<ParticleSystem> pool;

    [SerializeField]
    public Color32 m_color = Color.white;
    [SerializeField]
    private float positionYFix;

    private static int lowCount = 5;
    private static int highCount = 15;
	private static string path = "Effects/ParticleHit/ParticleHit_White";

    private float yVector;

    /// <summary>
    /// The damage amount is not used; every hit shows the same burst.
    /// </summary>
    public override void execute(int _hpChange)
    {
        explodeParticles();  
    }

    public void explodeParticles()
    {
        Vector3 pos = transform.position;
        Quaternion rot = transform.rotation;

        pos = transform.position;
        rot = transform.rotation;
        // Raises the spawn point by the per-object offset.
        pos.y += positionYFix;

        getNext(pos, rot, m_color);
    }

    /// <summary>
    /// Clears the pool.
    /// Needed for reload between scenes
    /// Can cause enemies to break if not called
    /// </summary>
    public static void clearPool()
    {
        pool = null;
    }

    public static void onOptimize(bool _low)
    {
        int count;
        if (_low)
        {
            count = lowCount;
        }
        else
        {
            count = highCount;
        }
        // Dequeues and re-enqueues each system once, so the queue order ends up unchanged.
        for (int i = 0; i < pool.Count; i++)
        {
            ParticleSystem mParticle = pool.Dequeue();
            setBursts(count, mParticle);
            pool.Enqueue(mParticle);
        }
    }

	private static void setBursts(int count, ParticleSystem _system)
	{
		// The count is stored as a short because the burst fields take one.
		short countS = (short) count;
		ParticleSystem.EmissionModule em = _system.emission;
		ParticleSystem.Burst[] bursts = new ParticleSystem.Burst[em.burstCount];
		em.GetBursts(bursts);
		for (int j = 0; j < bursts.Length; j++) 
		{
			bursts[j].minCount = countS;
			bursts[j].maxCount = countS;
		}
		em.SetBursts(bursts);
	}

    public static void initPool(int count)
    {
        pool = new Queue<ParticleSystem>();
        GameObject[] list = ResourcesHelper.LoadAndInstantiateMany(path, count);
        foreach (GameObject inst in list)
        {
            pool.Enqueue(inst.GetComponent<ParticleSystem>());
        }

        if (GameQuality.isUsingLowQuality)
        {
            onOptimize(true);
        }
        // Removed first so repeated initPool calls keep a single subscription.
        GameQuality.gameQualityChanged -= onOptimize;
        GameQuality.gameQualityChanged += onOptimize;
    }

    public static void getNext(Vector3 _position, Quaternion _rotation, Color _color)
    {
        // Darkens the colour to 90 percent; Unity's scalar multiply also scales alpha.
        _color *= 0.9f;
        if (pool != null && pool.Count > 0)
        {

            ParticleSystem mPart = pool.Dequeue();
            mPart.transform.position = _position;
            mPart.transform.rotation = _rotation;
            mPart.startColor = _color;
            // A system that is still active is restarted from time 0; with 5 pooled systems the
            // sixth hit reuses the first.
            if (mPart.gameObject.activeSelf)
            {
                mPart.time = 0;
            }
            else
            {
                mPart.gameObject.SetActive(true);
                mPart.Play();
            }
            pool.Enqueue(mPart);
        }
    }
}
