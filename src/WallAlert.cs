/*
 * Publishes relativeDistanceValue, from 0 to 1, which grows as the first player nears
 * ObjectDestroyer.wposition during a game.
 */
using UnityEngine;

public class WallAlert : MonoBehaviour {

	public static float relativeDistanceValue = 0;
	
	Player playerRef;
	Transform playertTransform;

	private float maxAlertDistance = 22.0f;
	private float minAlertDisrtance = 7.0f;

	// Use this for initialization
	void Start () {
		// Squared once so Update can compare squared distances without a square root.
		maxAlertDistance *= maxAlertDistance;
		minAlertDisrtance *= minAlertDisrtance;
		GameModule.gameStarting +=onGameStart;
		GameModule.gameEnded += onGameEnd;
		this.enabled = false;
	}

	void onGameStart(){
		this.enabled = true;
		playerRef = GameModule.instance.players[0];
		playertTransform = playerRef.characterGameObject.transform;
	}

	void onGameEnd(){
		this.enabled = false;
		relativeDistanceValue = 0;
		playertTransform = null;
	}

	void Update(){
		float wallDistance = Vector3.SqrMagnitude (ObjectDestroyer.wposition - playertTransform.position);
		// With squared limits 49 and 484, a distance of 10 gives 1 - (100-49)/484 ≈ 0.89, and
		// anything within 7 clamps to 1.
		relativeDistanceValue = Mathf.Clamp(1 - (wallDistance - minAlertDisrtance) / maxAlertDistance, 0 , 1);
	}

	void OnDestroy(){
		GameModule.gameStarting -= onGameStart;
		GameModule.gameEnded -= onGameEnd;
	}
	
	
}
