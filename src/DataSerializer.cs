/*
 * Serializes DataContainer objects with BinaryFormatter to a file under
 * Application.persistentDataPath or to a Base64 string, and reads them back both ways. load
 * returns null when the file does not exist.
 */
using System;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class DataSerializer : MonoBehaviour
{
	public static void save( DataContainer _object, string _path )
	{
		BinaryFormatter bf = new BinaryFormatter();
		// _path is relative; for example, "timer.dat" becomes persistentDataPath + "/timer.dat",
		// and File.Create overwrites any file already there.
		string filePath = Application.persistentDataPath + "/" + _path;
		FileStream file = File.Create( filePath );

		bf.Serialize( file, _object );
		file.Close();
	}

	public static string getSerializeString( DataContainer _object )
	{
		BinaryFormatter bf = new BinaryFormatter();
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		bf.Serialize( memoryStream, _object );
		memoryStream.Position = 0;
        string base64Data = Convert.ToBase64String(memoryStream.ToArray());
        memoryStream.Close();
		
		return base64Data;
	}
	
	public static T DeserializeObjectFromString<T>(string str)
	{
		BinaryFormatter bf = new BinaryFormatter();
        byte[] bytes = Convert.FromBase64String( str );
        System.IO.MemoryStream newMemoryStream = new System.IO.MemoryStream(bytes);
		// The cast throws if the stored object is not a T.
		T newBinaryObject = ( T )bf.Deserialize( newMemoryStream );
		newMemoryStream.Close();
		return newBinaryObject;
	}

	public static T load<T>( string _path ) where T : DataContainer
	{
		string filePath = Application.persistentDataPath + "/" + _path;
		if( File.Exists( filePath ) )
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open( filePath, FileMode.Open );
			T returnObject = ( T )bf.Deserialize( file );

			file.Close();
			return returnObject;
		}

		return null;
	}
}
