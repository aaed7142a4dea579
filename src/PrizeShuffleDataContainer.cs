/*
 * Serializable save record of a shuffle bag of prize types plus an integer cursor.
 */
using UnityEngine;

[System.Serializable]
public class PrizeShuffleDataContainer : DataContainer 
{
    public const int PRIZE_CATEGORY_TICKET_COUNT = 4;

    public PrizeType[] shuffleBag;

    public int cursor;
}
