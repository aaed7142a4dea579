/*
 * Loads every UpgradeClass prefab under Resources/UpgradeData, clones each beneath a new root
 * object, and indexes the clones by powerup for getData; initialize must run before getData.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradeManager : MonoBehaviour
{
    private const string PATH_ALL_DATA_PREFABS = "UpgradeData";

    public static List<UpgradeClass> upgrades;

    private static Dictionary<Powerup, UpgradeClass> dictionary;

    public static void initialize()
    {
        new GameObject("UpgradeManager").AddComponent<UpgradeManager>();

        UpgradeClass[] prefabs = Resources.LoadAll<UpgradeClass>(PATH_ALL_DATA_PREFABS);
        int length = prefabs.Length;
        dictionary = new Dictionary<Powerup,UpgradeClass>(length);
        upgrades = new List<UpgradeClass>(length);

        GameObject root = new GameObject(PATH_ALL_DATA_PREFABS);
        Transform rootTransform = root.transform;

        UpgradeClass upgrade;

        // Walking backwards leaves upgrades in reverse load order.
        for (int i = length - 1; i > -1; i--)
        {
            upgrade = Instantiate(prefabs[i]).GetComponent<UpgradeClass>();
            upgrade.transform.SetParent(rootTransform);
            // Two upgrades with the same powerup make Add throw ArgumentException.
            dictionary.Add(upgrade.powerup, upgrade);
            upgrades.Add(upgrade);
        }
    }

    public static UpgradeClass getData(Powerup _powerup)
    {
        // An unknown powerup throws KeyNotFoundException.
        return dictionary[_powerup];
    }
}
