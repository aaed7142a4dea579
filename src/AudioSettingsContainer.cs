/*
 * Serializable save record holding separate mute flags for sound effects and music.
 */
using UnityEngine;

[System.Serializable]
public class AudioSettingsContainer : DataContainer
{
    public bool isMutedSFX;
    public bool isMutedMusic;
}
