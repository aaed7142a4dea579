/*
 * Plays a burst of paper particles at a given position through one static instance. Initialize
 * loads the effect under the effects root, and its Awake registers it as the instance that Run
 * uses. The burst size follows the quality setting: 2 particles on low quality and 8 otherwise,
 * updated whenever quality changes. Run needs Initialize to have been called first.
 */
using UnityEngine;
using PathologicalGames;

public class PaperEffect : MonoBehaviour {

	[SerializeField]
	private ParticleSystem m_system;

	private int count = 8;

    private static PaperEffect effect;

	// Use this for initialization
	void Awake () {
        effect = this;
		optimize(GameQuality.isUsingLowQuality);
		GameQuality.gameQualityChanged += optimize;
	}

	private void optimize(bool _lowQuality)
	{
		count = _lowQuality ? 2 : 8;
	}

	void OnDestroy()
	{
		GameQuality.gameQualityChanged -= optimize;
	}

    /// <summary>
    /// Moves the effect and activates it before emitting, so the particles appear at the new
    /// position.
    /// </summary>
    public void emit(Vector3 _position)
    {
        transform.position = _position;
        gameObject.SetActive(true);
        m_system.Emit(count);
    }

    public static void Run(Vector3 _position)
    {
        effect.emit(_position);
    }

    public static void Initialize()
    {
       var effectObject =  ResourcesHelper.LoadAndInstantiate("Effects/PaperEffect");
       effectObject.transform.parent = EffectLibrary.effectsRoot;
    }
}
