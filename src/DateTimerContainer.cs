/*
 * Serializable save record of a timer's trigger moment and whether it has elapsed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DateTimerContainer : DataContainer
{
    public DateTime triggerTime;
    public bool isElapsed;
}
