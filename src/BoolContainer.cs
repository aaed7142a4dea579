/*
 * Serializable save record wrapping one boolean, created and saved through DataContainer.
 */
using UnityEngine;

[System.Serializable]
public class BoolContainer : DataContainer
{
    public bool data;
}
