/*
 * Plays music through two looping sources and switches to the other source on every new track.
 * setup must run before any other call, since it creates the sources. Mute and stop act on both
 * sources; pause and resume act only on the current one.
 */
using UnityEngine.Audio;
using UnityEngine;
/*==============================================
CLASS : MusicGroup 
This class mange the music of the game 
==============================================*/

public class MusicGroup : MonoBehaviour 
{
    [SerializeField]
    private AudioClip[] musicFiles;
	private AudioSource[] sources;

    private AudioSource current;
    private int currentSource = 0; 
	public void setup()
	{
		createSources();
	}

	private void createSources()
	{
		sources = new AudioSource[2];
		sources[0] = current = create();
		sources[1] = create();
	}

	private AudioSource create()
	{
		GameObject _sourceObject;
        _sourceObject = new GameObject( AudioManager.AUDIOSOURCE_OBJECT_NAME );
        _sourceObject.transform.parent = transform;

        AudioSource _src = _sourceObject.AddComponent<AudioSource>();
        _src.loop = true;
        _src.playOnAwake = false;
		return _src;
	}

	private void setNext()
	{

		// Alternates 0, 1, 0. The first track after setup plays on sources[1], since current
		// starts at sources[0].
		currentSource++;
		currentSource = currentSource % sources.Length;
		current = sources[currentSource];
	}
    //Start playing a music file with specified id
    public void playmusic( MusicId _id )
    {
        // Stopping the old source before switching makes tracks cut over rather than overlap.
        current.Stop();
		setNext();
        // The enum value indexes musicFiles directly, so each MusicId needs a clip at that
        // position.
        current.clip = musicFiles[ (int)_id ];
        current.volume = 1f;
        current.Play();
    }

    public void muteMusic()
    {
        sources[0].mute = true;
        sources[1].mute = true;
    }

    public void unMuteMusic()
    {
        sources[0].mute = false;
        sources[1].mute = false;
    }

    public void pauseMusic()
    {
        current.Pause();
    }

    public void resumeMusic()
    {
        current.UnPause();
    }

    public void stopMusic()
    {
        sources[0].Stop();
        sources[1].Stop();
    }
}
