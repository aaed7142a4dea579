using System;
using UnityEngine;

/// <summary>
/// Serializable so the inspector can fill materials and meshes.
/// </summary>
[Serializable]
public class BreakMeshObject
{
    public Material m_material;
    public Mesh[] meshes;

    // Retrieves a random mesh from the object
    public Mesh getMesh()
    {
        // The int Range excludes its upper end, so every index is valid; an empty array throws.
        return meshes[UnityEngine.Random.Range(0, meshes.Length)];
    }
}

// Contains all meshes for break animations
public class BreakMeshes : MonoBehaviour
{
    /// <summary>
    /// Indexed by the frame type's int value, so order must match the enum.
    /// </summary>
    public BreakMeshObject[] meshObjects; // Array containing all BreakMeshObjects
    private static BreakMeshes instance;

    // Creates the singleton
    private void Awake()
    {
        // A later instance replaces the earlier one.
        instance = this;
    }

    // Returns a BreakMeshObject based on the color type passed in
    public static BreakMeshObject get(UvFrame.frameType _color)
    {
        // Throws if the prefab is not loaded or the index is out of range.
        return instance.meshObjects[(int)_color];
    }


    // Initializes the prefab to startup instantiating
    public static void initialize()
    {
        // Instantiating the prefab runs its Awake, which sets the instance.
        ResourcesHelper.LoadAndInstantiate("Breaks/BreakMeshes");
    }
}
