using UnityEngine;
using System;

/// <summary>
/// Class for using random with seed.
/// </summary>
public class RandomValvorio : MonoBehaviour {

	/// <summary>
	/// Debug range that overrides normal range for debug purposes. Forces range to max, min or uses random range.
	/// </summary>
	public enum DebugRangeSetting{
		/// <summary>
		/// Random means no override, and the seeded generator is used.
		/// </summary>
		Random,
		ForcedMaximum,
		ForcedMinimum
	}
	/// <summary>
	/// The random.
	/// </summary>
	static System.Random random;
	/// <summary>
	/// seed
	/// </summary>
	static int m_seed;

	/// <summary>
	/// global seed for randomness
	/// </summary>
	/// <value>The seed.</value>
	public static int seed{
		// The generator is static and shared by every caller, so the sequence is reproducible only
		// while nothing else draws from it.
		get
		{
			return m_seed;
		}
		set{
			m_seed = value;
			// Setting the seed always recreates the generator, so setting the same seed again
			// restarts the same sequence.
			random = new System.Random(m_seed);
		}
	}	
	
	/// <summary>
	/// Initialize the instance with the specified _seed.
	/// </summary>
	/// <param name="_seed">seed.</param>
	public static void Initialize(int _seed){
		seed = _seed;
	}

	/// <summary>
	/// valvorioRndint of int range with min inclusive, max exclusive and debug override.
	/// </summary>
	/// <returns>random int</returns>
	/// <param name="_minInclusive">Minimum inclusive.</param>
	/// <param name="_maxExclusive">Max exclusive.</param>
	/// <param name="_debugSetting">Debug setting override.</param>
	public static int Range(int _minInclusive, int _maxExclusive, DebugRangeSetting _debugSetting){
		switch (_debugSetting) {
		case DebugRangeSetting.ForcedMaximum:
			// Returns the largest value Range could produce, because the upper bound is exclusive.
			// For example, bounds 0 and 10 give 9.
			return _maxExclusive-1;
		case DebugRangeSetting.ForcedMinimum:
			return _minInclusive;
		default:
			
			break;
		}
		return RandomValvorio.Range(_minInclusive, _maxExclusive);
	}
	/// <summary>
	/// valvorioRendFloat of float range with min and max inclusive and debug override.
	/// </summary>
	/// <returns>random float</returns>
	/// <param name="_minInclusive">Minimum inclusive.</param>
	/// <param name="_maxInclusive">Max inclusive.</param>
	/// <param name="_debugSetting">Debug setting.</param>
	public static float Range(float _minInclusive, float _maxInclusive, DebugRangeSetting _debugSetting){
		switch (_debugSetting) {
		case DebugRangeSetting.ForcedMaximum:
			return _maxInclusive;
		case DebugRangeSetting.ForcedMinimum:
			return _minInclusive;
		default:
			
			break;
		}
		return RandomValvorio.Range(_minInclusive, _maxInclusive);
	}
	
	/// <summary>
	/// valvorioRndInt with int range with min inclusive and max exclusive.
	/// </summary>
	/// <returns>random intr</returns>
	/// <param name="_minInclusive">Minimum inclusive.</param>
	/// <param name="_maxExclusive">Max exclusive.</param>
	public static int Range(int _minInclusive, int _maxExclusive){
		verifyInstance();
		// Bounds are swapped if given in reverse order. Equal bounds return that value, because
		// Next(a, a) returns a.
		return random.Next((Mathf.Min(_minInclusive, _maxExclusive)), Mathf.Max(_minInclusive, _maxExclusive));
	}
	
	/// <summary>
	/// valvorioRndInt with float range with min and max inclusive.
	/// </summary>
	/// <returns>random float</returns>
	/// <param name="_minInclusive">Minimum inclusive.</param>
	/// <param name="_maxInclusive">Max inclusive.</param>
	public static float Range(float _minInclusive, float _maxInclusive){
		verifyInstance();
		double min = Mathf.Min(_minInclusive, _maxInclusive);
		double max = Mathf.Max(_minInclusive, _maxInclusive);
		// NextDouble is in [0, 1), so the maximum is never actually reached in double precision,
		// although rounding to float can still produce it.
		return (float)(random.NextDouble()*(max-min)+min);
	}
	
	/// <summary>
	/// random bool - depending on whether useUnityRandom is set to true or false this method will return a random bool using Unity's Random class
	/// or globally seeded Random class for this class
	/// </summary>
	/// <returns>The boolean.</returns>
	/// <param name="_useUnityRandom">If set to <c>true</c> _use unity random.</param>
	public static bool boolean(bool _useUnityRandom){
		if (_useUnityRandom) {
			// Unity's integer Range excludes its upper bound, so 0 or 1 comes back with equal
			// odds.
			return UnityEngine.Random.Range(0,2) > 0;
		}
		else return Range(0,2) > 0;
	}
	
	/// <summary>
	/// Creates instance if it is not allready defined
	/// </summary>
	static void verifyInstance(){
		// If nothing is seeded before the first draw, the results come from a time-based seed and
		// cannot be reproduced.
		if (random == null) {
			random = new System.Random();
			Debug.LogWarning("random is now initialized without seed");
		}
	}
	
}
