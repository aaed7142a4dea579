/*
 * Holds the Resources folder prefix under which the dialog prefabs are loaded.
 */
using UnityEngine;
public class ValvorioDialogPrefabs
{
    public const string COMMON_PATH = "ValvorioDialog/";

}
