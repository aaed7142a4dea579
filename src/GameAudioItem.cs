/*
 * Plays a clip at a set volume through a source borrowed from its group. Replays that come sooner
 * than minimumDelay seconds after the last one are dropped.
 */
using UnityEngine;

public class GameAudioItem : MonoBehaviour
{
    protected AudioGroup group;
    protected AudioSource source;

    [SerializeField]
    private float minimumDelay;
    private float lastAudio;

    public AudioClip clip = null;
    public float volume = 1f;

    public virtual void set( AudioGroup _group )
    {
        group = _group;
    }
    //Play Audio item
    public virtual void Play()
    {
        if( allowedToPlay() && group.tryGetFreeSource( out source ) )
        {
            lastAudio = Time.realtimeSinceStartup;
            source.volume = volume;
            source.clip = clip;
            source.Play();
        }
    }

    public void resetLastPlayed()
    {
        lastAudio = 0f;
    }

    protected virtual bool allowedToPlay()
    {   
        // Uses real time, which ignores timeScale. With a 0.5 delay, a play at 10.0 blocks further
        // plays until after 10.5.
        return lastAudio + minimumDelay < Time.realtimeSinceStartup;
    }
}
