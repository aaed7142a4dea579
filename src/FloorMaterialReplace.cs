/*
 * Swaps a renderer's shared material among those loaded from FloorMaterials/. fetchMaterials must
 * run before replace.
 */
using UnityEngine;

public class FloorMaterialReplace : MonoBehaviour
{
    private static Material[] materials;
    [SerializeField] private Renderer m_renderer;
    private static readonly string path = "FloorMaterials/";
                
    public void replace()
    {
        // Changes material every 10 points and wraps. With 4 materials, score 57 gives 57/10 = 5,
        // and 5 % 4 = 1, so index 1.
        m_renderer.sharedMaterial = materials[GameScores.currentScore/10 % materials.Length];
    }

    public void resetToDefault()
    {
        if (m_renderer != null && materials != null && materials[0] != null)
        {
            m_renderer.sharedMaterial = materials[0];
        }        
    }

    public static void fetchMaterials()
    {
        materials = ResourcesHelper.LoadAllAssetsOfType<Material>(path);
    }
}
