/*
 * Base for power-up pickups. On Start it plays an appear sound and grows the object along a curve
 * over 1.5 seconds of unpaused, unscaled time, then moves it to layer 18. Update scrolls the
 * material texture at a random speed. collect plays the pickup sound before the base collect.
 */
using UnityEngine;
using System.Collections;

public class PowerUpItem : CollectableItem {



	protected Material m_material;
	private AnimationCurve m_tweenCurve;

	private float x;
	private float y;

	private float xspeed;
	private float yspeed;

	[SerializeField] protected Renderer m_renderer;

	private void Reset() {
		m_renderer = gameObject.GetComponent<Renderer>();
	}

	void Start() {
		AudioManager.playEffect (AudioID.PowerupAppear);
		// Renderer.material returns a per-object copy, so scrolling this texture does not touch
		// other pickups.
		m_material = m_renderer.material;
		StartCoroutine (setLayer (1.5f));
		m_tweenCurve = ValvorioCurves.getCurve (ValvorioCurves.ValvorioCurve.powerupTween);

		//apply random velocities
		xspeed = UnityEngine.Random.Range (0.1f, 0.65f);
		yspeed = UnityEngine.Random.Range (0.1f, 0.65f);
	}

	void SetLayer() {
		gameObject.layer = 18;
	}

    private IEnumerator setLayer (float _duration)
    {

		float t = 0;

        while (t<_duration)
        {
			yield return null;
			if(!GameModule.isGamePaused())
				t += Time.unscaledDeltaTime;
			transform.localScale = Vector3.one * m_tweenCurve.Evaluate(t / _duration);
        }
		SetLayer ();
    }

	public override void collect (GameObject _collector)
	{
		AudioManager.playEffect (AudioID.PowerupPicked);
		base.collect (_collector);

	}

	void Update() {
		x += xspeed * Time.deltaTime;
		y = yspeed * Time.deltaTime;

		m_material.SetTextureOffset("_MainTex",new Vector2(x,y));
	}

	void OnDestroy() {
		StopAllCoroutines ();
	}
}
