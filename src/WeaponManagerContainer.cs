/*
 * Serializable save record of the selected weapon and the list of owned weapons, with a linear
 * membership test.
 */
using UnityEngine;

[System.Serializable]
public class WeaponManagerContainer : DataContainer 
{
    public WeaponID selectedWeapon = WeaponID.BatBaseball;
    public WeaponID[] ownedWeapons;

	/// <summary>
	/// Returns false for a null or empty list; otherwise it scans from the end and stops at the
	/// first match.
	/// </summary>
	public bool contains (WeaponID _weapon)
	{
		if (ownedWeapons == null || ownedWeapons.Length < 1)
		{
			return false;
		}
		
		for (int i = (ownedWeapons.Length - 1); i > -1; i--) 
		{
			if (ownedWeapons  [i] == _weapon)
			{
				return true;
			}
		}
		return false;
	}
}
