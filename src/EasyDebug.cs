/*
 * Debug logging helpers: the print methods join a collection's items with newlines into one
 * Debug.Log call. The Log overloads frame a message between lines of five repeated symbols, and
 * calls to them are compiled out unless ALLOW_DEBUG_LOGGING is defined.
 */
using System.Collections.Generic;
using UnityEngine;

public class EasyDebug : MonoBehaviour
{
	private const string DEFAULT_CHAR = ":";

	public static void printArray<T>( T[] _collection )
	{
		string returnString = string.Empty;
		foreach( T item in _collection )
		{
			// Each item ends with '\n', and the last character is stripped afterwards, so the
			// collection is expected to hold at least one item.
			returnString += ( item.ToString() + "\n" );
		}

		// strip last linebreak
		returnString = returnString.Substring( 0, returnString.Length - 1 );
		Debug.Log( returnString );
	}

	public static void printList<T>( List<T> _collection )
	{
		string returnString = string.Empty;
		foreach( T item in _collection )
		{
			returnString += ( item.ToString() + "\n" );
		}

		// strip last linebreak
		returnString = returnString.Substring( 0, returnString.Length - 1 );
		Debug.Log( returnString );
	}

	public static void printDictionary( Dictionary<object, object> _collection )
	{
		string returnString = string.Empty;
		foreach( KeyValuePair<object, object> entry in _collection )
		{
			// Each entry becomes "key: value" on its own line.
			returnString += entry.Key.ToString() + ": " + entry.Value.ToString() + "\n";
		}

		// strip last linebreak
		returnString = returnString.Substring( 0, returnString.Length - 1 );
		Debug.Log( returnString );
	}



	[System.Diagnostics.Conditional( "ALLOW_DEBUG_LOGGING" )]
	public static void Log( string _message )
	{
		// With ':' this frames the message between two lines of ":::::".
		string delimeterLine = "\n" + DEFAULT_CHAR + DEFAULT_CHAR + DEFAULT_CHAR + DEFAULT_CHAR + DEFAULT_CHAR + "\n";
		string debugLogMessage = delimeterLine + _message + delimeterLine;
		Debug.Log( debugLogMessage );
	}

	// call with string.Format style
	[System.Diagnostics.Conditional( "ALLOW_DEBUG_LOGGING" )]
	public static void Log( string _lineSymbol, string _message )
	{
		string delimeterLine = "\n" + _lineSymbol + _lineSymbol + _lineSymbol + _lineSymbol + _lineSymbol + "\n";
		string debugLogMessage = delimeterLine + _message + delimeterLine;
		Debug.Log( debugLogMessage );
	}

	// call with string.Format style
	[System.Diagnostics.Conditional( "ALLOW_DEBUG_LOGGING" )]
	public static void Log( string _lineSymbol, string _message, params object[] _arguments )
	{
		string delimeterLine = "\n" + _lineSymbol + _lineSymbol + _lineSymbol + _lineSymbol + _lineSymbol + "\n";
		string debugLogMessage = delimeterLine + _message + delimeterLine;
		// The framing is added before formatting; for example, Log("-", "x={0}", 5) logs "x=5"
		// between two "-----" lines.
		Debug.Log( string.Format( debugLogMessage, _arguments ) );
	}
}
