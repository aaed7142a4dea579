/*
 * Serializable save record of the selected character name, defaulting to "Salaryman", plus the
 * unlocked names.
 */
using UnityEngine;

[System.Serializable]
public class CharacterSelectionContainer : DataContainer 
{
    public string data = "Salaryman";
    public string[] unlockedCharacters;
}
