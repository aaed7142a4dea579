/*
 * Plays the wall's sound during a game, with its volume following WallAlert.relativeDistanceValue
 * every frame, and stays off while sound is muted.
 */
using UnityEngine;

public class WallAudio : MonoBehaviour {
	
	AudioSource source;

	// Use this for initialization
	void Start () {
		source = gameObject.GetComponent<AudioSource> ();
		GameModule.gameStarting +=onGameStart;
		GameModule.gameEnded += onGameEnd;
	}

	void OnDestroy () {
		GameModule.gameStarting -= onGameStart;
		GameModule.gameEnded -= onGameEnd;
		WallMovement.startMovingEvent -= enableWhenWallMoves;
	}

	void onGameStart(){
		source.volume = 0;
		// When muted, the source and this component stay disabled and playback never subscribes to
		// wall movement.
		source.enabled = !AudioManager.instance.isSoundMuted;
		
		if(source.enabled)
        {
            // Remove-then-add keeps one subscription across repeated game starts.
            WallMovement.startMovingEvent -= enableWhenWallMoves;
            WallMovement.startMovingEvent += enableWhenWallMoves;
        }
		this.enabled = source.enabled;
	}

    void enableWhenWallMoves()
    {
        source.Play();
    }

    void onGameEnd(){
        WallMovement.startMovingEvent -= enableWhenWallMoves;
        source.volume = 0;
		source.Stop ();
		this.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		source.volume = WallAlert.relativeDistanceValue;
	}
}
