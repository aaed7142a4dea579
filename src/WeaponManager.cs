using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    public const WeaponID DEFAULT_WEAPON = WeaponID.BatBaseball;

    public static event Action<WeaponID> weaponSelectedEvent;

    /// <summary>
    /// Name of the save data holding all weapon types the player has unlocked and the selected weapon.
    /// </summary>
    private const string PATH_OWNED_WEAPON_TYPES = "weaponSave";

    /// <summary>
    /// PATH, relative to Resources folder path, to the all possible weapons and their scriptable objects (WeaponData).
    /// </summary>
    private const string PATH_ALL_WEAPON_DATA = "WeaponData";

    private static WeaponManagerContainer weaponsSaveData;

    public static List<WeaponData> weapons;

    /// <summary>
    /// Super weapons are left out of normalWeapons; every other loaded ID counts as normal.
    /// </summary>
    public static readonly List<WeaponID> superWeapons = new List<WeaponID>() { WeaponID.MorningStar, WeaponID.Hammer, WeaponID.Bolt, WeaponID.HammerNuke, WeaponID.Shotgun };

    public static WeaponID selectedWeapon
    {
        get { return weaponsSaveData.selectedWeapon; }
        set
        {
            weaponsSaveData.selectedWeapon = value;
            // Every selection is written to storage right away, before listeners run.
            weaponsSaveData.save();

            if (weaponSelectedEvent != null)
            {
                weaponSelectedEvent(value);
            }
        }
    }

    private static Dictionary<WeaponID, WeaponData> weaponDictionary;

    public static List<WeaponID> normalWeapons;

    /// <summary>
    /// Initialize all WeaponData types from a prefab folder.<br></br>
    /// Load the owned weapons from save data.<br></br>
    /// Subscribes to <see cref="AppSuspension.suspendingAppEvent"/>
    /// </summary>
    public static void initialize()
    {
        GameObject managerObject = new GameObject("WeaponManager");
        managerObject.AddComponent<WeaponManager>();

        // Create the data container that holds info for the player about weapons they have unlocked and their selected weapon.
        weaponsSaveData = DataContainer.create<WeaponManagerContainer>(PATH_OWNED_WEAPON_TYPES);

        WeaponData[] prefabs = Resources.LoadAll<WeaponData>(PATH_ALL_WEAPON_DATA);
        int length = prefabs.Length;

        // Initialize dictionary and reference list to length of scriptable objects.
        weaponDictionary = new Dictionary<WeaponID, WeaponData>(length);
        weapons = new List<WeaponData>(length);

        GameObject root = new GameObject(PATH_ALL_WEAPON_DATA);
        Transform rootTransform = root.transform;
        // This is only a capacity, and it must not be negative, so there must be at least as many
        // data prefabs as super weapons.
        normalWeapons = new List<WeaponID>(length - superWeapons.Count);

        WeaponData weapon;

        // Counts from the last index of the list down to index 0
        for (int i = length - 1; i > -1; i--)
        {
            weapon = Instantiate(prefabs[i]).GetComponent<WeaponData>(); // clone the object and get the WeaponData component
            weapon.transform.SetParent(rootTransform); // Set clone's parent to root
            if (!superWeapons.Contains(weapon.weaponID))
            {
                normalWeapons.Add(weapon.weaponID);
            }

            // If the player also owns the weapon according to PATH_OWNED_WEAPON_TYPES or if the WeaponData is BatBaseball (free weapon), 
            // set the current WeaponData's ownership to true.
            if (weaponsSaveData.contains(weapon.weaponID) || weapon.weaponID == WeaponID.BatBaseball)
            {
                weapon.isOwned = true;
            }

            // Duplicate weapon IDs among the prefabs make initialize throw here.
            weaponDictionary.Add(weapon.weaponID, weapon);
            weapons.Add(weapon);
        }

        // If the selected weapon in savedata does not exist, default to baseball.
        if (!weaponDictionary.ContainsKey(weaponsSaveData.selectedWeapon))
        {
            weaponsSaveData.selectedWeapon = WeaponID.BatBaseball;
        }

        AppSuspension.suspendingAppEvent -= save;
        AppSuspension.suspendingAppEvent += save;
    }

    /// <summary>
    /// Get the scriptable object (weapon data) for a specific WeaponID.
    /// </summary>
    public static WeaponData getData(WeaponID _weapon)
    {
        WeaponData data = null;

        if (weaponDictionary.TryGetValue(_weapon, out data))
        {
            return data;
        }
        else return null;
    }

    /// <summary>
    /// Save the current weapon ownership data (which ones the player owns) to disk.
    /// </summary>
    public static void save()
    {
        List<WeaponID> ownedList = new List<WeaponID>(weapons.Count);

        // For each WeaponData, check if its owned, and add it to the save list if so.
        for (int i = weapons.Count - 1; i > -1; i--)
        {
            if (weapons[i].isOwned)
            {
                ownedList.Add(weapons[i].weaponID);
            }
        }

        weaponsSaveData.ownedWeapons = ownedList.ToArray();
        weaponsSaveData.save();
    }

    private void OnDestroy()
    {
        // On destroy, unsubscribe from event.
        AppSuspension.suspendingAppEvent -= save;
    }
}
