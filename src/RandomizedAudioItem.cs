using System;
using UnityEngine;
//Randomized item is a type of game audio that randomizes an array of audio clips and plays a random clip
public class RandomizedAudioItem : GameAudioItem
{
	//Clips to randomize and pick from
	[SerializeField]
	private AudioClip[] clips;
	//Play the item
	public override void Play()
	{
		// The clip is picked even when the delay then blocks playback.
		clip = randomClip();
		base.Play();
	}

	private AudioClip randomClip()
	{
		// The int overload excludes the upper bound, so the index runs from 0 to Length-1.
		return clips[UnityEngine.Random.Range( 0,clips.Length )];
	}
}
