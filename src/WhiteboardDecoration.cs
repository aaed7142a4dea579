/*
 * Whiteboard that cycles through a material list, using a counter shared by all whiteboards.
 */
using UnityEngine;

public class WhiteboardDecoration : RoomDecoration 
{
    public Material[] images;

    [SerializeField] private Renderer m_renderer;

    static int decorateCount;


    public override void Decorate()
    {
        decorateCount++;
        // sharedMaterial assigns the material asset itself, so no per-renderer copy is made. With
        // 4 materials, a count of 5 gives index 1.
        m_renderer.sharedMaterial = images[decorateCount%images.Length];
        base.Decorate();
    }
}
