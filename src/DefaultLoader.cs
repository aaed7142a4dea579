/*
 * Uses PrefabLoader's prop-by-prop loading and activation unchanged.
 */
using UnityEngine;

public class DefaultLoader : PrefabLoader
{


}
