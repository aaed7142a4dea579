using System;
using UnityEngine;
/*==============================================
CLASS : AudioManager
Top level class used to access other systems to update various audio settings.
==============================================*/
public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Every source these groups create gets this object name.
	/// </summary>
	public const string AUDIOSOURCE_OBJECT_NAME = "AudioSource";

	private const string ROOT_NAME_MUSIC  = "Music";
	private const string ROOT_NAME_EFFECT = "Effect";
	private const string SETTINGS_SAVE_KEY = "sndsetup";
	/*--------------------
	INSTANCE OBJECT
	--------------------*/
	private static AudioManager m_instance;
	[SerializeField]
	private EffectAudioGroup audioEffects;
	[SerializeField]
	private AudioLoopGroup loopEffects;
	[SerializeField]
	private MusicGroup music;
	private AudioSettingsContainer settingsData;    //Container reference that holds onto player's audio settings data.
	/*--------------------
	EVENT : MUSIC MUTE STATE CHANGED
	DESC : Event on when music changes states
	--------------------*/
	public static event Action musicMuteStateChanged;
	public static AudioManager instance {
		get	{
			return m_instance;
		}
	}
	/// <summary>
	/// Settings load on first access, so both mute flags work before init has run.
	/// </summary>
	public bool isSoundMuted {
		get	{
			if( settingsData == null )
				loadSettings();
			return settingsData.isMutedSFX;
		}
		set	{
			if( settingsData == null )
				loadSettings();
			// Setting the same value returns early, so nothing is saved again.
			if( settingsData.isMutedSFX == value ) return;
			settingsData.isMutedSFX = value;
			settingsData.save();
		}
	}

	public bool isMusicMuted {
		get	{
			if( settingsData == null )
				loadSettings();
			return settingsData.isMutedMusic;
		}
		set	{
			if( settingsData == null )
				loadSettings();
			if( settingsData.isMutedMusic == value ) return;
			settingsData.isMutedMusic = value;
			// Handlers run after the flag changes but before the save, so reading isMusicMuted
			// inside one already gives the new value.
			if( musicMuteStateChanged != null )
				musicMuteStateChanged();
			settingsData.save();
		}
	}
	//Mute all sounds, both SFX and Music
	public bool isAllAudioMuted {
		get{ return isSoundMuted && isMusicMuted; }
		set{
			// Each setter saves on its own, so changing both flags can save twice.
			isSoundMuted = value;
			isMusicMuted = value;
		}
	}
	//Initialize the Audio Manager and all of its sub-classes
	public static void init()
	{
		//Finding the instance object of this class
		m_instance = FindObjectOfType<AudioManager>();
		// Without a scene instance, init only logs, and the static calls below still read
		// instance.
		if( !m_instance ) {
			Debug.LogError( "There needs to be one active AudioManager script on a GameObject in your scene." );
			return;
		}
		m_instance.initialize();
	}
	//Load the saved audio settings
	private void loadSettings()
	{
		settingsData = DataContainer.create<AudioSettingsContainer>( SETTINGS_SAVE_KEY );
	}
	//Load settings, create the channels and load the audio items
	private void initialize()
	{
		// Order matters: channels must exist before loadAudio, because loop items are handed the
		// sources that setUp creates.
		loadSettings();
		createChannels();

		loadAudio();
	}

	private void loadAudio()
	{
		instance.loopEffects.load();
		instance.audioEffects.load();
	}

	private void createChannels()
	{
		loopEffects.setUp();
		audioEffects.setUp();
		music.setup();
	}

	/*--------------------
	MUSIC HOLDER
	--------------------*/
	//Handler Music Managements

	//Start playing music with the specified id
	public static void playMusic( MusicId _id )
	{
		// The mute flag only blocks starting new music; music already playing keeps going.
		if( instance.isMusicMuted ) return;
		instance.music.playmusic( _id );
	}

	//Loops Managemnet
	public static void playLoop( LoopAudioID _id )
	{
		// Only starting is gated by the mute flag; stop, pause and resume still act while muted.
		if( instance.isSoundMuted ) return;
		instance.loopEffects.Play( _id );
	}

	public static void stopLoop( LoopAudioID _id )
	{
		instance.loopEffects.Stop( _id );
	}

	public static void pauseLoop( LoopAudioID _id )
	{
		instance.loopEffects.Pause( _id );
	}

	public static void resumeLoop( LoopAudioID _id )
	{
		instance.loopEffects.Resume( _id );
	}

	//Start playing the effect with the specified id on the game sound effects channel
	public static void playEffect( AudioID _id )
	{
		if( instance.isSoundMuted ) return;
		instance.audioEffects.play( _id );
	}

	public static void stopMusic()
	{
		instance.music.stopMusic();
	}

	public static void muteMusic()
	{
		instance.music.muteMusic();
	}

	public static void unMuteMusic()
	{
		instance.music.unMuteMusic();
	}

	public static void pauseMusic()
	{
		instance.music.pauseMusic();
	}

	public static void resumMusic()
	{
		instance.music.resumeMusic();
	}
}
