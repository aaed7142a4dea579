/*
 * Describes one super weapon as a prefab component with one price per level and a persisted
 * current level. On Awake it loads the level from the IntContainer at dataPath and writes it into
 * PowerupSuperWeapon.durations. Any later level change saves, writes the duration again and raises
 * dataChangedEvent.
 */
using UnityEngine;
using System;

public delegate bool SuperWeaponFilter(SuperWeaponData _x);

public class SuperWeaponData : MonoBehaviour 
{
    public WeaponID weaponID;

    [SerializeField]
    string dataPath;

	[SerializeField]
	int[] prices;

    IntContainer levelContainer;

    string m_displayName;

    public event Action dataChangedEvent;

    public string displayName
    {
        get
        {
            if (m_displayName == null)
            {
                // Cached after the first read, so a later change to the WeaponManager name is not
                // picked up.
                m_displayName = WeaponManager.getData(weaponID).displayName.ToUpperInvariant();
            }
            return m_displayName;
        }
    }

    public int maxLevel
    {
        get
        {
            return prices.Length;
        }
    }

    public int currentLevel
    {
        get
        {
            return levelContainer.data;
        }
        set
        {
            if (levelContainer.data != value)
            {
                levelContainer.data = value;
                levelContainer.save();

                updateSuperWeaponGameplayStats();

                if (dataChangedEvent != null)
                {
                    dataChangedEvent();
                }
            }
        }
    }
	
	void Awake()
    {
        levelContainer = DataContainer.create<IntContainer>(dataPath);
        updateSuperWeaponGameplayStats();
    }

    public void updateSuperWeaponGameplayStats()
    {
        if (PowerupSuperWeapon.durations.ContainsKey(weaponID))
        {
            // Only weapons already keyed in durations are updated, and the stored value is the
            // level itself.
            PowerupSuperWeapon.durations[weaponID] = currentLevel;
        }
    }
	
	public int getNextCost()
    {
		// With prices {100, 250}, level 0 costs 100 and level 1 costs 250. This requires
		// currentLevel below maxLevel, because at level 2 the index is past the end.
		return prices[currentLevel];
	}

    public static Predicate<SuperWeaponData> isMatchingID (WeaponID _id)
    {
        return (SuperWeaponData _x) => 
        {
            return _x.weaponID.Equals(_id);
        };
    }
}
