using System.IO;
using UnityEngine;

/// <summary>
/// Clears a directory from files and any sub directories
/// </summary>
public class CleanUpDirectories : MonoBehaviour
{

	/// <summary>
	/// Runs on Awake, so adding this component wipes all persistent data, including saved
	/// containers, at startup.
	/// </summary>
	private void Awake()
	{
		clearFolder( Application.persistentDataPath );
	}

	/// <summary>
	/// Clears a directory from files and any sub directories
	/// </summary>
	public void clearFolder( string _folderName )
	{
		if( Directory.Exists( _folderName ) )
		{
			DirectoryInfo dir = new DirectoryInfo( _folderName );
			FileInfo[] files = dir.GetFiles();
			foreach( FileInfo filesInDir in files )
			{
				filesInDir.Delete();
			}
			DirectoryInfo[] dirs = dir.GetDirectories();
			// Each subfolder is emptied first because a non-recursive Delete needs an empty
			// folder.
			foreach( DirectoryInfo subDirsInDir in dirs )
			{
				// Recursively call this method to clear all files of folder before deleting it.
				clearFolder( subDirsInDir.FullName );

				// Once all files are deleted, we can now delete the folder.
				subDirsInDir.Delete();
			}
		}
	}
}
