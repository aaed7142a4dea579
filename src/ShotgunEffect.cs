/*
 * Single shared shotgun particle effect: Initialize instantiates the prefab under the effects
 * root, its Awake registers the static instance, and Run moves it, activates it and emits 6 and 4
 * particles from its two systems. Run needs Initialize to have happened first.
 */
using UnityEngine;

public class ShotgunEffect : MonoBehaviour {

	private static ShotgunEffect effect;
	[SerializeField]
	private ParticleSystem m_system;
	[SerializeField]
	private ParticleSystem muzzle;

	// Use this for initialization
	void Awake () {
		effect = this;
	}

	public void emit (Vector3 position, Quaternion _rotation) {
		transform.position = position;
		this.transform.rotation = _rotation;
		this.gameObject.SetActive (true);
		m_system.Emit (6);
		muzzle.Emit (4);
	}

	public static void Run(Vector3 position , Quaternion _rotation)
	{
		effect.emit (position, _rotation);
	}


	public static void Initialize () {
		GameObject _go = ResourcesHelper.LoadAndInstantiate ("Effects/ShotgunEffect");
		_go.transform.parent = EffectLibrary.effectsRoot;
	}
}
