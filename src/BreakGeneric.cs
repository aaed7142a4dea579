using UnityEngine;

// Generic break piece that is shown upon destroying a **prop**
public class BreakGeneric : MonoBehaviour
{
    // Mesh for the breaks
    [SerializeField] private Mesh m_mesh;
    /// <summary>
    /// Used by setFrame to swap material and mesh per frame type.
    /// </summary>
    [SerializeField] private MeshRenderer m_renderer;
    [SerializeField] private MeshFilter m_meshFilter;

    // Data for tracking color and determining whether or not to apply to mesh
    private Color32 cachedColor;
    /// <summary>
    /// Kept so a color change reuses this array instead of allocating one.
    /// </summary>
    private Color32[] meshColors;

    /// <summary>
    /// When set in the prefab, Awake reads the child mesh; the mesh property gives this object its
    /// own copy to color.
    /// </summary>
    public bool vertexColored;


    private void Awake()
    {
        if (vertexColored == true)
        {
            m_mesh = gameObject.GetComponentInChildren<MeshFilter>().mesh;
        }
    }


    // Sets the underlying mesh to a vertex colored option
    public void setVertexColored()
    {
        vertexColored = true;
        Color32 whiteColor = Color.white;
        // Alpha is a byte here, so 255 is opaque.
        whiteColor.a = 255;

        // Must run before setColor, which writes into this array.
        meshColors = new Color32[m_mesh.vertexCount];
        for (int i = 0; i < meshColors.Length; i++)
        {
            meshColors[i] = whiteColor;
        }

        m_mesh.colors32 = meshColors;
        // Cached so setColor skips work when the color is unchanged.
        cachedColor = whiteColor;
    }


    // Sets the underlying mesh to a specific frame
    public void setFrame(UvFrame.frameType _frame)
    {
        BreakMeshObject frame = BreakMeshes.get(_frame);
        m_renderer.sharedMaterial = frame.m_material;
        m_meshFilter.sharedMesh = frame.getMesh();
    }


    // Set and applies the vertex color to the underlying mesh
    public void setColor(Color32 _color)
    {
        // Skips the rewrite when the color is the same as the last one.
        if (!_color.Equals(cachedColor))
        {
            cachedColor = _color;

            // Reading colors32 gives a copy of the array; its length must match meshColors.
            for (int i = m_mesh.colors32.Length - 1; i > -1; i--)
            {
                meshColors[i] = _color;
            }

            m_mesh.colors32 = meshColors;
        }
    }
}
