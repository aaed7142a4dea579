/*
 * Save record of the selected super weapon, initialised to SuperWeaponManager's default.
 */
using UnityEngine;

[System.Serializable]
public class SuperWeaponContainer : DataContainer 
{
    public WeaponID weaponID = SuperWeaponManager.DEFAULT_SUPER_WEAPON;
}
