/*
 * Save record wrapping a single string value.
 */
using UnityEngine;

public class StringContainer : DataContainer
{
    public string data;
}
