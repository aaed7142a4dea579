/*
 * Provides progress totals for the player. The character, weapon and upgrade counts are counted
 * afresh on every access from their managers. cumulativeStats holds lifetime totals loaded from
 * the Stats save. They are added to and saved each time RoundStats reports a finished round.
 * initialize must run before a round ends, because the recorder writes to cumulativeStats.
 */
using UnityEngine;

public static class GameStats 
{
    private const string STATS_SAVEFILE_PATH = "Stats";
    public static CumulativeStatsContainer cumulativeStats;

    public static int unlockedCharacterCount
    {
        get
        {
            var characters = CharacterSelector.characters;
            int charCount = characters.Count;
            int retval = 0;
            for (int i = charCount - 1; i > -1; i--)
            {
                // Counts 1 for each unlocked character; three unlocked out of five gives 3.
                retval += characters[i].isUnlocked ? 1 : 0;
            }
            return retval;
        }
    }

    public static int unlockedWeaponCount
    {
        get
        {
            var weapons = WeaponManager.normalWeapons;
            int weaponCount = weapons.Count;
            int returned = 0;
            for (int i = weaponCount - 1; i > -1; i--)
            {
                // Counts owned weapons among the normal weapons only.
                returned += WeaponManager.getData(weapons[i]).isOwned? 1 : 0;
            }
            return returned;
        }
    }

    public static int powerupUpgradeCount
    {
        get
        {
            var upgrades = UpgradeManager.upgrades;
            int count = upgrades.Count;
            int returned = 0;
            for (int i = count - 1; i > -1; i--)
            {
                // Sums upgrade levels: two upgrades at levels 2 and 3 give 5.
                returned += upgrades[i].getLevel();
            }
            return returned;
        }
    }

    public static void initialize()
    {
        RoundStats.initialize();

        // Removing before adding keeps one subscription across repeated calls.
        RoundStats.perRoundStatsRecordedEvent -= recordCumulativeStats;
        RoundStats.perRoundStatsRecordedEvent += recordCumulativeStats;

        // Loaded only once, so repeated calls keep the running totals.
        if (cumulativeStats == null)
        {
            cumulativeStats = DataContainer.create<CumulativeStatsContainer>(STATS_SAVEFILE_PATH);
        }
    }

    /// <summary>
    /// Adds the finished round to the lifetime totals and saves them.
    /// </summary>
    private static void recordCumulativeStats()
    {
        cumulativeStats.roomsPassed += RoundStats.passedRoomCount;
        cumulativeStats.enemiesKilled += RoundStats.enemiesDestroyedByPlayer;
        cumulativeStats.save();
    }
}
