/*
 * Two groups map enum IDs to the inherited items array and pass commands on to those items. Each
 * keys items[i] as i + 1 and skips null slots, so an ID with no item does nothing. The loop group
 * gives every item its own source, bound in load, so setUp must run first. The effect group's
 * items share the base round-robin sources.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class AudioLoopGroup : AudioGroup
{
	
	private Dictionary<LoopAudioID, LoopAudioItem> audioDictionary;

    public override void setUp()
    {
        // One channel per item slot, null slots included, so sources[i] exists for every i that
        // load reads.
        channels = items.Length;
        base.setUp();
    }

    public override void load()
    {
        int _soundCount = items.Length;
        audioDictionary = new Dictionary<LoopAudioID, LoopAudioItem>( _soundCount );
        LoopAudioID _key;
        for( int i = _soundCount - 1; i > -1; --i ) {
            // Keys start at 1: items[0] becomes ID 1 and items[2] becomes ID 3.
            _key = (LoopAudioID)( i + 1 );
			if( items[i] != null ) {
                LoopAudioItem _item = (LoopAudioItem)items[i];
                _item.setSource( sources[i] );
                audioDictionary.Add( _key, _item );
            }
        }
        base.load();
    }

    public void Play( LoopAudioID _id )
    {
        LoopAudioItem _item = null;
        if( audioDictionary.TryGetValue( _id, out _item ) )
            _item.Play();
    }

    public void Stop( LoopAudioID _id )
    {
        LoopAudioItem _item = null;
        if( audioDictionary.TryGetValue( _id, out _item ) )
            _item.Stop();
    }

    public void Pause( LoopAudioID _id )
    {
        LoopAudioItem _item = null;
        if( audioDictionary.TryGetValue( _id, out _item ) )
            _item.pause();
    }

    public void Resume( LoopAudioID _id )
    {
        LoopAudioItem _item = null;
        if( audioDictionary.TryGetValue( _id, out _item ) )
            _item.unpause();
    }
}


[Serializable]
public class EffectAudioGroup : AudioGroup
{
	
	private Dictionary<AudioID, GameAudioItem> audioDictionary;
	
	public override void load()
    {
        int _soundCount = items.Length;
        audioDictionary = new Dictionary<AudioID, GameAudioItem>( _soundCount );
        AudioID _key;
        for( int i = _soundCount - 1; i > -1; --i ) {
            _key = (AudioID)( i + 1 );
			if( items[i] != null )
                audioDictionary.Add( _key, items[i] );
        }
        base.load();
    }
	
	public void play( AudioID id )
    {
		GameAudioItem _item = null;
        if( audioDictionary.TryGetValue( id, out _item ) )
            base.play( _item );
    }
}
