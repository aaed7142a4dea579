/*
 * Drives music and loop sounds from game events. Handlers are subscribed in Start and removed in
 * OnDestroy. Pausing silences Unity's audio listener. Frenzy plays its loops and mutes the music,
 * star mode plays its loop, and freeze time pauses both the frenzy loop and the music.
 */
using UnityEngine;

public class GameAudio : MonoBehaviour
{
	void Start()
	{
		AudioManager.musicMuteStateChanged += onAudioEnable;
		PowerupFreeze.FreezeTimeStarted += onFreezeTime;
		PowerupFreeze.FreezeTimeEnded += onFreezeTimeEnd;
		
		Frenzy.FrenzyStarted += onFrenzyEnter;
		Frenzy.FrenzyEnded += onFrenzyEnd;

		PowerupStarmode.StarModeStarted += OnStarModeStart;
		PowerupStarmode.StarModeEnded += OnStarModeEnd;

		GameModule.gamePaused += onGamePaused;
		GameModule.gameResumed += onGameResume;

		// The mute event fires only on change, so the current state is applied once here.
		onAudioEnable();
	}

	void OnDestroy()
	{
		AudioManager.musicMuteStateChanged -= onAudioEnable;
		PowerupFreeze.FreezeTimeStarted -= onFreezeTime;
		PowerupFreeze.FreezeTimeEnded -= onFreezeTimeEnd;

		Frenzy.FrenzyStarted -= onFrenzyEnter;
		Frenzy.FrenzyEnded -= onFrenzyEnd;

		PowerupStarmode.StarModeStarted -= OnStarModeStart;
		PowerupStarmode.StarModeEnded -= OnStarModeEnd;

		GameModule.gamePaused -= onGamePaused;
		GameModule.gameResumed -= onGameResume;
	}

	void onGamePaused()
	{
		// AudioListener.pause pauses Unity's audio output globally until set back to false.
		AudioListener.pause = true;
	}

	void onGameResume()
	{
		AudioListener.pause = false;
	}

	void onAudioEnable()
	{
		if (AudioManager.instance.isMusicMuted)
		{
			AudioManager.stopMusic();
		}
		else
		{
			AudioManager.playMusic(MusicId.GameMusic);
		}
	}

	void onFrenzyEnter()
	{
		// The frenzy loop is skipped while music is muted, but the whirlwind loop always plays.
		if (!AudioManager.instance.isMusicMuted)
		{
			AudioManager.playLoop(LoopAudioID.Frenzy);
		}
		
		AudioManager.playLoop(LoopAudioID.WhirlWind);
		AudioManager.muteMusic();
	}

	void OnStarModeStart()
	{
		AudioManager.playLoop(LoopAudioID.StarModeLoop);
	}

	void OnStarModeEnd()
	{
		AudioManager.stopLoop(LoopAudioID.StarModeLoop);
	}

	void onFrenzyEnd()
	{
		AudioManager.stopLoop(LoopAudioID.Frenzy);
		AudioManager.stopLoop(LoopAudioID.WhirlWind);
		AudioManager.playEffect(AudioID.FrenzyOver);
		// Reverses the muteMusic call made when frenzy started.
		AudioManager.unMuteMusic();
	}

	void onFreezeTime()
	{
		// Both are resumed in onFreezeTimeEnd.
		AudioManager.pauseLoop(LoopAudioID.Frenzy);
		AudioManager.pauseMusic();
	}

	void onFreezeTimeEnd()
	{
		AudioManager.resumeLoop(LoopAudioID.Frenzy);
		AudioManager.resumMusic();
	}
}
