/*
 * Base for data saved to a binary file named by path. create loads that file through
 * DataSerializer or, when none exists, makes a new T holding the path, so a later save() writes to
 * the same file.
 */
using System;

// NOTE: prototype class, the derived classes must be hand-made for the project
[Serializable]
public abstract class DataContainer
{
	public string path;

	public virtual void save()
	{
		save( path );
	}

	public virtual void save( string _path )
	{
		DataSerializer.save( this, _path );
	}

	public static T create<T>( string path ) where T : DataContainer, new()
	{
		T loadedDataContainer = DataSerializer.load<T>( path );
		if( loadedDataContainer == null )
		{
			loadedDataContainer = new T();
			loadedDataContainer.path = path;
		}
		return loadedDataContainer;
	}

	public static DataContainer load( string _path )
	{
		return DataSerializer.load<DataContainer>( _path );
	}
}
