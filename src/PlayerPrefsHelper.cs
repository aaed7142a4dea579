using UnityEngine;

/// <summary>
/// Helper class for storing data to playerprefs
/// </summary>
public static class PlayerPrefsHelper{
	
	/// <summary>
	/// returns bool from playerprefs
	/// </summary>
	/// <returns><c>true</c>, if bool was gotten, <c>false</c> otherwise.</returns>
	/// <param name="_key">key</param>
	public static bool getBool(string _key){
		// A missing key reads as 0, so getBool returns false for a setting that was never saved.
		int value = PlayerPrefs.GetInt(_key);
		return intToBool(value);
	}
	
	/// <summary>
	/// sets bool to play prefs
	/// </summary>
	/// <param name="_key">Key.</param>
	/// <param name="_value">If set to <c>true</c> value.</param>
	public static void setBool(string _key, bool _value){
		int value = boolToInt(_value);
		PlayerPrefs.SetInt(_key, value);
	}
	
	static private bool intToBool(int _integer){
		// Values are clamped, so any value of 1 or more reads as true and any negative value reads
		// as false.
		_integer = Mathf.Clamp(_integer, 0, 1);
		return _integer == 1;
	}
	
	static private int boolToInt(bool _boolean){
		if(_boolean)return 1;
		else return 0;
	}
}
