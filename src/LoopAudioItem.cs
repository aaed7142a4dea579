/*
 * Looping item bound to one fixed source by setSource, which must be called before Play, pause or
 * unpause.
 */
using UnityEngine;

public class LoopAudioItem : GameAudioItem
{
    public bool restartOnDupcliate = false;

    protected override bool allowedToPlay()
    {
        if( restartOnDupcliate ) return true;

        // Without restart enabled, a call while the source is already playing is ignored; with it,
        // playback rewinds to 0.
        return !source.isPlaying;
    }

    public override void Play()
    {
        if( allowedToPlay() ) {
            if( restartOnDupcliate )
                source.time = 0f;
            source.Play();
        }
    }

    public void pause()
    {
        source.Pause();
    }

    public void unpause()
    {
        source.UnPause();
    }

    public void setSource( AudioSource _source )
    {
        source = _source;
        source.clip = clip;
        source.loop = true;
    }

    public void Stop()
    {
        if( source != null ) 
            source.Stop();
    }
}
