/*
 * Keyboard test for one AudioSource. When a key is released, Space plays, P pauses, U resumes, M
 * mutes, N unmutes and S stops.
 */
using UnityEngine;

public class AudioSourceTest : MonoBehaviour
{

	public AudioSource source;

	void play()
	{
		source.Play();
	}
	void pause()
	{
		source.Pause();

	}
	void unPause()
	{
		source.UnPause();
	}
	void mute()
	{
		source.mute = true;
	}
	void unMute()
	{
		source.mute = false;
	}
	void Update()
	{
		// GetKeyUp fires once per release, so holding a key does nothing until it is let go.
		if (Input.GetKeyUp(KeyCode.Space))
		{
			play();
		}
		if (Input.GetKeyUp(KeyCode.P))
		{
			pause();
		}
		if (Input.GetKeyUp(KeyCode.U))
		{
			unPause();
		}
		if (Input.GetKeyUp(KeyCode.M))
		{
			mute();
		}
		if (Input.GetKeyUp(KeyCode.N))
		{
			unMute();
		}
		if (Input.GetKeyUp(KeyCode.S))
		{
			source.Stop();
		}
	}
}
