using System.Collections.Generic;
using UnityEngine;

public static class ArrayTools
{
	/// <summary>
	/// Shuffles in place and returns the same array. The caller's Unity random state is restored
	/// afterwards, and the same seed gives a repeatable order.
	/// </summary>
	public static T[] shuffle<T>( T[] _array, int _tempRandomSeed )
	{
		int currentSeed = Random.seed;
		Random.seed = _tempRandomSeed;

		T[] returnArray = shuffle( _array );
		Random.seed = currentSeed;
		return returnArray;
	}

	public static List<T> shuffle<T>( List<T> _array )
	{
		// Works from the end: each step swaps slot i-1 with a random slot below i. Lists of zero
		// or one item are left as they are.
		for( int i = _array.Count; i > 1; i-- )
		{
			// Pick random element to swap.
			int j = Random.Range( 0, i ); // 0 <= j <= i-1
										  // Swap.
			T tmp = _array[ j ];
			_array[ j ] = _array[ i - 1 ];
			_array[ i - 1 ] = tmp;
		}

		return _array;
	}

	/// <summary>
	/// Uses temporarily given Unity shared seed because according to docs, list order will be stable
	/// http://docs.unity3d.com/ScriptReference/Random-seed.html
	/// </summary>
	public static List<T> shuffle<T>( List<T> _array, int _tempRandomSeed )
	{
		int currentSeed = Random.seed;
		Random.seed = _tempRandomSeed;

		List<T> returnList = shuffle( _array );
		Random.seed = currentSeed;
		return returnList;
	}

	/// <summary>
	/// Randomize the order of given array items using the Fisher-Yates -algo
	/// https://en.wikipedia.org/wiki/Fisher%E2%80%93Yates_shuffle
	/// </summary>
	public static T[] shuffle<T>( T[] _array )
	{
		for( int i = _array.Length; i > 1; i-- )
		{
			// Pick random element to swap.
			int j = Random.Range( 0, i ); // 0 <= j <= i-1
										  // Swap.
			T tmp = _array[ j ];
			_array[ j ] = _array[ i - 1 ];
			_array[ i - 1 ] = tmp;
		}

		return _array;
	}

	/// <summary>
	/// Returns randomized item from the given list
	/// </summary>
	public static T getRandomFromArray<T>( this T[] _array )
	{
		// Null or empty input gives default(T), which looks the same as a stored default value.
		if( _array == null || _array.Length < 1 )
		{ return default( T ); }
		return _array[ Random.Range( 0, _array.Length ) ];
	}

	public static T getRandomFromList<T>( List<T> _list )
	{
		if( _list == null || _list.Count < 1 )
		{ return default( T ); }
		return _list[ Random.Range( 0, _list.Count ) ];
	}

	public static bool arrayContains<T>( T[] _array, T _lookupValue )
	{
		if( _array == null || _array.Length < 1 )
		{ return false; }
		for( int i = _array.Length - 1; i > -1; i-- )
		{
			// Equals is called on the lookup value, so it must not be null when the array has
			// items.
			if( _lookupValue.Equals( _array[ i ] ) )
			{ return true; }
		}
		return false;
	}
}
