/*
 * Weapon record set in the inspector. isMatchingID builds a predicate, for calls such as
 * List.Find, that matches weaponID against the given id.
 */
using System;
using UnityEngine;

public class WeaponData : MonoBehaviour
{
	public string displayName;
	public bool isOwned;
	public WeaponID weaponID;
	
	public static Predicate<WeaponData> isMatchingID(WeaponID _id)
	{
		return delegate(WeaponData _x)
			{
				return _x.weaponID.Equals(_id);
			};
	}
}
