/*
 * Base audio group: setUp creates channels child AudioSources under a "Sources" object, and load
 * gives each non-null item a reference back to this group. Items then call tryGetFreeSource to
 * borrow a source when they play.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/*
	This Classes Req
	1) Pool based and Modular
*/
[System.Serializable]
public class AudioGroup : MonoBehaviour
{
	[SerializeField]
	protected string group_name;
	[SerializeField]
	protected int channels;

	[HideInInspector]
	public GameAudioItem[] items;

	private GameObject holder;
	protected List<AudioSource> sources;
	protected AudioSource source;

	public virtual void load()
	{
		for( int i = 0; i < items.Length; ++i )
		{
			if( items[i] != null )
				items[i].set( this );
		}
	}
	//Get back access to appropriate sound channel
	public virtual void setUp()
	{
		holder = new GameObject( "Sources" );
		sources = new List<AudioSource>();
		holder.transform.parent = transform;

		GameObject _sourceObject;
		AudioSource _src;
		for( int i = channels; i > 0; i-- )
		{
			_sourceObject = new GameObject( AudioManager.AUDIOSOURCE_OBJECT_NAME );
			_sourceObject.transform.parent = holder.transform;
			_sourceObject.transform.position = holder.transform.position;

			_src = _sourceObject.AddComponent<AudioSource>();
			_src.playOnAwake = false;
			sources.Add( _src );
		}
	}

	public virtual void play( int index )
	{
		// Indexes outside the array are ignored.
		if( ( index >= 0 ) && ( index < items.Length ) )
			items[index].Play();
	}

	public virtual void play( GameAudioItem _item )
	{
		_item.Play();
	}

	private static int nextIndex;
	/// <summary>
	/// Round-robin on a static counter shared by all groups, and it never reports a busy source.
	/// With 3 sources and a fresh counter, calls return sources[1], [2], then [0].
	/// </summary>
	public virtual bool tryGetFreeSource( out AudioSource _source )
	{
		nextIndex++;
		_source = sources[ nextIndex % sources.Count ];
		return true;
	}
}
