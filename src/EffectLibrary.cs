/*
 * Central static access point for visual effects. Awake initializes several effect pools and
 * creates one shared smoke emitter and one shared explosion emitter. It loads every prefab under
 * Effects/Effectlibrary into a name-keyed dictionary and builds PooledEffect children for four
 * named effects. getObject clones a prefab unless rate or count limits apply, and attaches
 * EffectLimiter so effectCount tracks live clones. emitPooled forwards to a pool, and CreateSmoke
 * and CreateExplosion move the shared emitters and emit. Static calls need Awake to have run
 * first; OnDestroy clears the static references.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EffectLibrary : MonoBehaviour
{
    /// <summary>
    /// Zero or less disables the count limit. With maxCount 10, the eleventh limited clone is still
    /// made and the twelfth is refused, because the check is count &gt; maxCount.
    /// </summary>
    public static int maxCount;

    public static int effectCount = 0;

    public Dictionary<string, UnityEngine.Object> effects;
    private static EffectLibrary Instance;


    private static float minTime;
    /// <summary>
    /// Time of the last getObject instantiation, read by the time limit.
    /// </summary>
    private static float previousTime;

    private static Transform smokeObject;
    private static ParticleEmitter smokeEmiter;

    private static Transform explosionTransform;
    private static ParticleEmitter[] explosionEmiter;

    public static Transform effectsRoot;


    private static Dictionary<string, PooledEffect> pooledEffects;
    /// <summary>
    /// Resources prefix for pooled prefabs, so "Nuke" loads from Effects/Pooled/Nuke.
    /// </summary>
    private string pooledPath = "Effects/Pooled/";

    public void Awake()
    {
        effectsRoot = transform;
        PaperEffect.Initialize();
        LeafEffect.Initialize();
        WheelEffect.Initialize();
        SparkleEffect.Initialize();
        ParticlePiecePool.Initialize();

        ShotgunEffect.Initialize(); //preloads
        Instance = this;

        // One shared smoke instance; CreateSmoke moves and re-emits it instead of spawning new
        // objects.
        GameObject smokeRes = Resources.Load("EffectsDirectLoad/Smoke2") as GameObject;
        GameObject smokeObj = Instantiate(smokeRes);
        smokeObject = smokeObj.transform;
        smokeEmiter = smokeObj.GetComponentInChildren<ParticleEmitter>();

        GameObject explosionRes = Resources.Load("EffectsDirectLoad/ExplosionLarge") as GameObject;
        GameObject explosionObj = Instantiate(explosionRes);
        explosionTransform = explosionObj.transform;
        // Collects every emitter in the explosion hierarchy so CreateExplosion fires them
        // together.
        explosionEmiter = explosionObj.GetComponentsInChildren<ParticleEmitter>();

        effects = new Dictionary<string, UnityEngine.Object>();

        var effectObjects = Resources.LoadAll("Effects/Effectlibrary", typeof(GameObject));
        foreach (UnityEngine.Object obj in effectObjects)
        {
            // Dictionary.Add throws if two loaded prefabs share a name.
            effects.Add(obj.name, obj);
        }
        // The name, count and optimizedCount are passed unchanged to PooledEffect.Load, and the
        // name becomes the emitPooled key.
        createPooledEffect("MiniNuke",20,10);
        createPooledEffect("Nuke",4,1);
        createPooledEffect("NukeHammerAtomic", 2, 1);
        createPooledEffect("HammerExplosionAtomic", 2, 1);
    }

    private void createPooledEffect(string name, int count, int optimizedCount) {
        var go = new GameObject("pooled_"+name);
        var pooledEffect = go.AddComponent<PooledEffect>();
        pooledEffect.transform.parent = this.transform;
        pooledEffect.Load(pooledPath + name, count, optimizedCount);
         
        // The dictionary is static and created lazily; OnDestroy lets it go with this instance.
        if(pooledEffects==null) {
			pooledEffects = new Dictionary<string, PooledEffect>();
        }
        // A name registered twice throws here.
        pooledEffects.Add(name,pooledEffect);
    }

    private void OnDestroy()
    {
        smokeObject = null;
        smokeEmiter = null;

        explosionEmiter = null;
        explosionTransform = null;
        pooledEffects = null;
        Instance = null;
    }

    public static void emitPooled(string _name, Vector3 _position) {
        // Unknown names are logged and ignored. Before Awake or after OnDestroy the dictionary is
        // null, so the call fails.
        if (pooledEffects.ContainsKey(_name))
        {
            pooledEffects[_name].EmitNext(_position);
        }
        else
        {
            Debug.Log("not found " + _name);
        }
    }

    public static GameObject getObject(string _name, Vector3 _position, Quaternion _rotation, bool overrideLimits = false)
    {
        // Limits apply only without overrideLimits; a refused request returns null, which callers
        // must handle.
        if (!overrideLimits && isLimited())
        {
            return null;
        }
        UnityEngine.Object obj;
        // An unknown name leaves obj null, so the cast result is null and the rotation lookup
        // below fails.
        Instance.effects.TryGetValue(_name, out obj);

        GameObject effect = (GameObject)obj;
        Quaternion rotationToUse = _rotation;
        // Identity means "use the prefab's own rotation", so an explicit identity rotation cannot
        // be requested.
        if (rotationToUse == Quaternion.identity)
        {
            rotationToUse = effect.transform.rotation;
        }
        GameObject go = GameObject.Instantiate(effect, _position, rotationToUse);
        if (!overrideLimits)
        {
            // Only limited clones are counted; overridden clones never change effectCount.
            go.AddComponent<EffectLimiter>();
        }
        // Updated on every instantiation, including overridden ones, so those also restart the
        // time window.
        previousTime = Time.time;
        return go;
    }

    public static GameObject getObject(string _name, Vector3 _position, bool overrideLimits = false) {
        return getObject(_name,_position,Quaternion.identity,overrideLimits);
    }

    private void replaceWithLowItems()
    {
        var effectObjects = Resources.LoadAll("EffectsLow", typeof(GameObject));
        foreach (UnityEngine.Object obj in effectObjects)
        {
            if (effects.ContainsKey(obj.name))
            {
                effects.Remove(obj.name);
                effects.Add(obj.name, obj);
            }
        }
        Resources.UnloadUnusedAssets();
    }

    public static void CreateSmoke(Vector3 position)
    {
        smokeObject.position = position;
        smokeEmiter.Emit();

    }

    public static void CreateExplosion(Vector3 position)
    {
        explosionTransform.position = position;
        foreach (ParticleEmitter pe in explosionEmiter)
            pe.Emit();
    }

    static bool isLimited()
    {
        // True when the time limit blocks, or when a positive maxCount is exceeded by live limited
        // clones.
        if (isLimitedBytime() || (maxCount > 0 && effectCount > maxCount))
        {
            return true;
        }
        return false;
    }

    static bool isLimitedBytime()
    {
        // Blocks only until minTime seconds pass after previousTime: with minTime 0.5 and
        // previousTime 10, requests are refused until Time.time exceeds 10.5.
        if (minTime == 0 || Time.time > minTime + previousTime)
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Increments effectCount when added and decrements it when destroyed, so the count follows live
/// limited clones.
/// </summary>
public class EffectLimiter : MonoBehaviour
{
    void Awake()
    {
        EffectLibrary.effectCount++;
    }

    void OnDestroy()
    {
        EffectLibrary.effectCount--;
    }
}
