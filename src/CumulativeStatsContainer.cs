/*
 * Serializable save record of running totals for enemies killed and rooms passed.
 */
using UnityEngine;

[System.Serializable]
public class CumulativeStatsContainer : DataContainer 
{
    public int enemiesKilled;
    public int roomsPassed;
}
