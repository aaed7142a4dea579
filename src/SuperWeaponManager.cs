/*
 * Loads every SuperWeaponData prefab from Resources, instantiates each one under a single parent
 * object, and indexes the copies by weapon ID in a dictionary and a list. The selected super
 * weapon is kept in a SuperWeaponContainer, and setting it saves and raises
 * selectedSuperChangedEvent. initialize must run before selectedSuper or getData is used, since
 * both read state it creates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SuperWeaponManager : MonoBehaviour 
{
    private const string PATH_ALL_DATA_PREFABS = "SuperWeaponData";

    public const WeaponID DEFAULT_SUPER_WEAPON = WeaponID.Hammer;

    public static List<SuperWeaponData> weapons;
	
    private const string SELECTED_SUPER_SAVE_PATH = "SlctSpr";
	
    static Dictionary<WeaponID,SuperWeaponData> dictionary;

    public static event Action selectedSuperChangedEvent;

    static SuperWeaponContainer selectedSuperContainer;

    static bool initialized;

    public static WeaponID selectedSuper
    {
        get
        {
            return selectedSuperContainer.weaponID;
        }
        set
        {
            if (selectedSuperContainer.weaponID != value)
            {
                selectedSuperContainer.weaponID = value;
                selectedSuperContainer.save();

                if (selectedSuperChangedEvent != null)
                {
                    selectedSuperChangedEvent();
                }
            }
        }
    }

    public static void initialize()
    {
        selectedSuperContainer = DataContainer.create<SuperWeaponContainer>(SELECTED_SUPER_SAVE_PATH);

        // A saved ID that is no longer in WeaponManager's super weapon list falls back to the
        // default; this assignment skips the setter, so it is not saved here.
        if (!WeaponManager.superWeapons.Contains(selectedSuperContainer.weaponID))
        {
            selectedSuperContainer.weaponID = DEFAULT_SUPER_WEAPON;
        }

        GameObject mgrGameObj = new GameObject("SuperWeaponManager");
        mgrGameObj.AddComponent<SuperWeaponManager>();

        SuperWeaponData[] respData = Resources.LoadAll<SuperWeaponData>(PATH_ALL_DATA_PREFABS);
        int respCount = respData.Length;

        dictionary = new Dictionary<WeaponID, SuperWeaponData>(respCount);
        weapons = new List<SuperWeaponData>(respCount);

        GameObject parentObj = new GameObject(PATH_ALL_DATA_PREFABS);
        Transform parentTransform = parentObj.transform;

		SuperWeaponData superData;

        for (int i = (respCount - 1); i > -1; i--)
        {
			superData = (Instantiate(respData[i])).GetComponent<SuperWeaponData>();
			superData.transform.SetParent (parentTransform);

            // A selected weapon still at level 0 or below reverts to the default through the
            // setter, which saves and raises the event.
            if (selectedSuper == superData.weaponID && superData.currentLevel < 1)
            {
                selectedSuper = DEFAULT_SUPER_WEAPON;
            }

            // Raising the default to level 1 gives that fallback a usable level; the level setter
            // saves it and updates durations.
            if (superData.weaponID == DEFAULT_SUPER_WEAPON && superData.currentLevel < 1)
            {
                superData.currentLevel = 1;
            }

			// Dictionary.Add throws on a duplicate key, so each prefab needs a distinct weaponID.
			dictionary.Add (superData.weaponID, superData);
			weapons.Add (superData);
        }
    }
	
	public static SuperWeaponData getData (WeaponID _superWeapon)
    {
		// Throws KeyNotFoundException for an ID with no loaded prefab.
		return dictionary[_superWeapon];
	}
}
