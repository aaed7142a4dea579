/*
 * Controls when a trail renderer emits. On low quality, the whole object is destroyed in Awake.
 * Otherwise emission starts off and is switched by toggleTrailRenderer.
 */
using UnityEngine;
using PathologicalGames;

public class ToggleTrailRenderer : MonoBehaviour {

	public TimedTrailRenderer trailRenderer;

	public bool enabledOnAttack = true;

	void Awake () {
		if (GameQuality.isUsingLowQuality)
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		trailRenderer.emit = false;
	}
	
	public void toggleTrailRenderer(bool _enable)
	{
		trailRenderer.emit = _enable;
	}
}
