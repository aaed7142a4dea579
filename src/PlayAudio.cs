/*
 * Plays the configured sound effect once when the object starts.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour 
{
	public AudioID m_audio;

	void Start () 
	{
		AudioManager.playEffect(m_audio);
	}
}
