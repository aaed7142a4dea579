/*
 * Keeps one shared leaf particle instance. Initialize loads it under the effects root, its Awake
 * stores it in the static field, and Run moves it to a point, activates it and emits ten
 * particles.
 */
using UnityEngine;

public class LeafEffect : MonoBehaviour
{

    static LeafEffect effect;

    [SerializeField]
    ParticleSystem m_system;
	
    void Awake()
    {
        effect = this;
    }


    public void emit(Vector3 position)
    {
        transform.position = position;
        gameObject.SetActive(true);
        m_system.Emit(10);
    }

   public static void Run(Vector3 position)
   {
       effect.emit(position);
   }

   public static void Initialize()
   {
       GameObject obj = ResourcesHelper.LoadAndInstantiate("Effects/Leafs");
       obj.transform.parent = EffectLibrary.effectsRoot;
   }
}
