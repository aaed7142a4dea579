/*
 * Serializable save record wrapping one integer, used for wallet balances, super weapon levels and
 * the start count.
 */
using UnityEngine;

[System.Serializable]
public class IntContainer : DataContainer
{
    public int data;
}
