/*
 * Holds build number, release, version and build date on a prefab loaded from Resources, plus a
 * list of compile define flags joined into a semicolon string. The setters and the date stamp are
 * conditional on UNITY_EDITOR, so calls to them vanish from other builds. updateVersion rebuilds
 * the version as release.build, and the getters fill in version or the date string when empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildHelper : MonoBehaviour
{
	public const string DATE_TIMEZONE_ID = "Europe/Helsinki";
	public const string DATE_FORMAT = "yyyy-MM-dd";

	private const string PREFAB_RESOURCE_PATH = "BuildHelper";

	private static BuildHelper Instance;

	[SerializeField]
	private int build;

	[SerializeField]
	[DisplayOnly]
	private string version = "1.0";

	[SerializeField]
	private string release;

	[DisplayOnly]
	[SerializeField]
	private string dateString;

	[HideInInspector]
	public List<CompileFlag> compileFlags;

	public static BuildHelper getInstance()
	{
		if( Instance == null )
		{
			// get from resources folder and return
			GameObject prefabGameObject = Resources.Load<GameObject>( PREFAB_RESOURCE_PATH );
			// The prefab is not instantiated, so the cached component is the asset's own, and
			// editor-side setters change that asset's values.
			Instance = prefabGameObject.GetComponent<BuildHelper>();
		}

		return Instance;
	}

	public void cleanCompileDefineFlags()
	{
		if( compileFlags == null || compileFlags.Count < 1 )
		{ return; }

		// Removes null entries and flags whose text is empty or whitespace only; for example, a
		// flag with text "  " is dropped.
		compileFlags.RemoveAll(( _flag ) =>
		{
			if( _flag == null ||
				string.IsNullOrEmpty( _flag.flagText ) ||
				string.IsNullOrEmpty( _flag.flagText.Trim() ) )
			{ return true; }

			return false;
		} );
	}

	public string getCompileDefineFlags()
	{
		if( compileFlags == null || compileFlags.Count < 1 )
		{ return null; }
		string returnValue = string.Empty;
		for( int i = 0; i < compileFlags.Count; i++ )
		{
			CompileFlag testedFlag = compileFlags[ i ];
			if( testedFlag.isEnabled )
			{
				// Only enabled flags are added, each followed by ';'. For example, A enabled, B
				// disabled and C enabled give "A;C;", trimmed below to "A;C". With none enabled
				// the result is an empty string, while a null or empty list returns null.
				returnValue += testedFlag.flagText + ";";
			}
		}

		// strip last ';'
		if( returnValue.EndsWith( ";" ) )
		{
			returnValue = returnValue.Substring( 0, returnValue.Length - 1 );
		}
		return returnValue;
	}

	[System.Diagnostics.Conditional( "UNITY_EDITOR" )]
	public void setDateString( string _dateString )
	{
		this.dateString = _dateString;
	}

	[System.Diagnostics.Conditional( "UNITY_EDITOR" )]
	public void setBuild( int _build )
	{
		this.build = _build;
	}

	[System.Diagnostics.Conditional( "UNITY_EDITOR" )]
	public void setRelease( string _release )
	{
		this.release = _release;
	}

	[System.Diagnostics.Conditional( "UNITY_EDITOR" )]
	public void updateVersion()
	{
		version = release + "." + build;
	}

	public int getBuild()
	{ return build; }

	public string getRelease()
	{ return release; }

	public string getVersion()
	{
		if( string.IsNullOrEmpty( version ) )
		{ version = release + "." + build; }

		return version;
	}

	public string getBuildDateString()
	{
		if( string.IsNullOrEmpty( dateString ) )
		{
			dateString = "20xx-xx-xx";
		}

		return dateString;
	}

	[System.Diagnostics.Conditional( "UNITY_EDITOR" )]
	public void setDateStampNow()
	{
		System.Collections.ObjectModel.ReadOnlyCollection<TimeZoneInfo> timeZones = TimeZoneInfo.GetSystemTimeZones();
		TimeZoneInfo tz = null;

		// tz is reset after each miss, so it stays null when no zone has that exact id.
		for( int i = timeZones.Count - 1; i > -1; i-- )
		{
			tz = timeZones[ i ];
			if( tz.Id == DATE_TIMEZONE_ID )
			{ break; }
			tz = null;
		}

		if( tz == null )
		{ this.dateString = "Z" + DateTime.UtcNow.ToString( DATE_FORMAT ); }
		else
		{ this.dateString = TimeZoneInfo.ConvertTimeFromUtc( DateTime.UtcNow, tz ).ToString( DATE_FORMAT ); }
	}

	[Serializable]
	public class CompileFlag
	{
		public string flagText;
		public bool isEnabled;
	}
}
