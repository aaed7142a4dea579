/*
 * Checks the audio managers against the game's state. Mute settings persist over a restart and
 * gate the music. Frenzy mutes the music, freeze pauses it for its length, and a game pause pauses
 * the AudioListener. The effect groups keep channels and a minimum delay, and muting blocks new
 * sounds. Destroyed wall and game audio no longer react to the wall or the pause. Most tests boot
 * a scene and then add GameAudio through StartGameAudio.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests : GameTest
{
    /// <summary>
    /// Searches the component and everything under it, so any single playing source counts.
    /// </summary>
    static bool Playing(Component group) { return group.GetComponentsInChildren<AudioSource>().Any(s => s.isPlaying); }

    /// <summary>
    /// Takes the first MusicGroup found in the scene each time it is read.
    /// </summary>
    static MusicGroup Music => Object.FindObjectOfType<MusicGroup>();

    /// <summary>
    /// One frame is run so the new GameAudio goes through its start-up before the test checks
    /// anything.
    /// </summary>
    static void StartGameAudio() { new GameObject("GameAudio").AddComponent<GameAudio>(); Host.RunFrames(1); }

    [Fact]
    public void MuteSettingsSurviveAReloadAndGameMusicFollowsTheMusicMute()
    {
        Scene.BootToMenu();
        StartGameAudio();
        Assert.True(Playing(Music));
        AudioManager.instance.isMusicMuted = true;
        AudioManager.instance.isSoundMuted = true;
        // With music muted, the game music stops at once.
        Assert.False(Playing(Music));

        // After the restart both mutes must come back from saved data, as the next assertion
        // shows.
        Restart();
        Scene.BootToMenu();
        StartGameAudio();
        Assert.True(AudioManager.instance.isMusicMuted && AudioManager.instance.isSoundMuted);
        Assert.False(Playing(Music));
        // Unmuting alone restarts the music; no new GameAudio is needed.
        AudioManager.instance.isMusicMuted = false;
        Assert.True(Playing(Music));
    }

    [Fact]
    public void FrenzyMutesMusicFreezePausesItUntilItEndsAndAGamePausePausesAllAudio()
    {
        Scene.Boot();
        StartGameAudio();
        Frenzy.ForceFrenzyEnter();
        PowerupFreeze.StartPowerUp();
        // Frenzy mutes every music source, and freeze stops them playing.
        Assert.True(Music.GetComponentsInChildren<AudioSource>().All(s => s.mute));
        Assert.False(Playing(Music));
        // 5.5 s outlasts the freeze, so the music plays again but stays muted while frenzy goes
        // on.
        Host.RunSeconds(5.5f);
        Assert.True(Playing(Music));
        Assert.True(Music.GetComponentsInChildren<AudioSource>().All(s => s.mute));

        // Each Escape is followed by 1.5 s so the pause transition can finish before
        // AudioListener.pause is read.
        Input.HostPress(KeyCode.Escape);
        Host.RunSeconds(1.5f);
        Assert.True(AudioListener.pause);
        Input.HostPress(KeyCode.Escape);
        Host.RunSeconds(1.5f);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void GroupsPlayByIdOnTheirChannelsAndMuteBlocksStarting()
    {
        // Test data: an AudioManager alone in a scene, with one effect (two channels, 0.2 s apart), one loop and a music clip.
        GameAudioItem press = null;
        AudioManager audio = null;
        // The scene is built inside LoadScene, so AudioManager.init below finds the filled-in
        // groups.
        Host.LoadScene(() =>
        {
            audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            // Two channels let at most two effects sound at once.
            var effects = audio.Child<EffectAudioGroup>("Effect").Set("channels", 2);
            press = effects.Child<GameAudioItem>("Press").Set("minimumDelay", 0.2f);
            press.clip = new AudioClip();
            effects.items = new[] { press };
            var loops = audio.Child<AudioLoopGroup>("Loops");
            // Slot 0 is left empty, which puts the Frenzy item in the second slot, the source read
            // further down.
            loops.items = new GameAudioItem[] { null, loops.Child<LoopAudioItem>("Frenzy") };
            audio.Set("audioEffects", effects).Set("loopEffects", loops).Set("music", audio.Child<MusicGroup>("Music").Set("musicFiles", new[] { new AudioClip() }));
        });
        AudioManager.init();
        AudioSource[] effectChannels = audio.transform.Find("Effect").GetComponentsInChildren<AudioSource>();
        Host.RunSeconds(0.3f);

        AudioManager.playEffect(AudioID.Default);
        AudioManager.playEffect(AudioID.ButtonPress);
        AudioManager.playEffect(AudioID.ButtonPress);
        // Three requests at one instant start only one channel, because the repeated press falls
        // inside the 0.2 s minimum delay.
        Assert.Equal(1, effectChannels.Count(s => s.isPlaying));
        Host.RunSeconds(0.3f);
        AudioManager.playEffect(AudioID.ButtonPress);
        // After 0.3 s the delay has passed, so the press takes the second channel while the first
        // still plays.
        Assert.Equal(2, effectChannels.Count(s => s.isPlaying));

        AudioManager.playLoop(LoopAudioID.Frenzy);
        AudioSource loop = audio.transform.Find("Loops").GetComponentsInChildren<AudioSource>()[1];
        Assert.True(loop.isPlaying && loop.loop);

        AudioManager.stopLoop(LoopAudioID.Frenzy);
        audio.isAllAudioMuted = true;
        // The 1.5 s wait comes after the all-audio mute; then no loop, effect or music may start.
        Host.RunSeconds(1.5f);
        AudioManager.playLoop(LoopAudioID.Frenzy);
        AudioManager.playEffect(AudioID.ButtonPress);
        AudioManager.playMusic(MusicId.GameMusic);
        Assert.False(loop.isPlaying || effectChannels.Any(s => s.isPlaying) || Playing(audio.transform.Find("Music")));
    }

    [Fact]
    public void GameAndWallAudioThatAreGoneNoLongerAnswerThePauseOrTheWall()
    {
        AudioSource wallSource = null;
        // A wall source with WallAudio is added while the room scene is built.
        RoomTests.Boot(addToScene: () => wallSource = new GameObject("WallAudio").AddComponent<AudioSource>().gameObject.AddComponent<WallAudio>().GetComponent<AudioSource>());
        StartGameAudio();
        Object.Destroy(wallSource.gameObject);
        Object.Destroy(Object.FindObjectOfType<GameAudio>().gameObject);
        // One frame lets both destroys take effect before the wall is started.
        Host.Frame();

        RoomTests.Smash(RoomTests.Door(Room.getLatestRoom()));
        Host.Frame();
        Assert.True(WallMovement.isMoving);
        Assert.False(wallSource.isPlaying);
        Input.HostPress(KeyCode.Escape);
        Host.RunSeconds(1.5f);
        Assert.True(GameModule.isGamePaused());
        // The game is paused, yet AudioListener stays unpaused, because GameAudio is gone.
        Assert.False(AudioListener.pause);
    }
}
