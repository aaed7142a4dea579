/*
 * Single shared wheel particle effect: Initialize instantiates the WheelEmiter prefab under the
 * effects root, Awake stores the static instance, and Run moves it, activates it and emits 4
 * particles.
 */
using UnityEngine;

public class WheelEffect : MonoBehaviour {

	private static WheelEffect effect;
    [SerializeField]
    private ParticleSystem m_system;
	
	// Use this for initialization
	void Awake () {
		effect = this;
	}
	
	public void emit (Vector3 position) {
		transform.position = position;
		this.gameObject.SetActive (true);
		m_system.Emit (4);
	}

	public static void Run(Vector3 position)
	{
		effect.emit (position);
	}

	
	public static void Initialize () {
		GameObject _go = ResourcesHelper.LoadAndInstantiate ("Effects/WheelEmiter");
		_go.transform.parent = EffectLibrary.effectsRoot;
	}
}
