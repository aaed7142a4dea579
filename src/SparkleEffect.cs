/*
 * Single shared sparkle particle effect: Initialize loads the prefab under the effects root, Awake
 * stores it as the static instance, and Run moves it to a point, activates it and emits one
 * particle.
 */
using UnityEngine;

public class SparkleEffect : MonoBehaviour {

	private static SparkleEffect effect;
    [SerializeField]
    private ParticleSystem m_system;
	
	// Use this for initialization
	void Awake () {
		effect = this;
	}
	
	public void emit (Vector3 _position) {
        transform.position = _position;
        this.gameObject.SetActive (true);
        m_system.Emit (1);
	}

    public static void Run(Vector3 _position)
    {
        effect.emit(_position);
    }


    public static void Initialize () {
        GameObject _go = ResourcesHelper.LoadAndInstantiate ("Effects/SparkleEffect");
        _go.transform.parent = EffectLibrary.effectsRoot;
	}
}
