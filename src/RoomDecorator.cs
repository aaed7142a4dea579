/*
 * Groups decorations so they are shown or hidden together.
 */
using UnityEngine;

public class RoomDecorator : MonoBehaviour
{
    public RoomDecoration[] decorations;

    public void Decorate()
    {
        for(int i=0,n=decorations.Length;i<n;i++)
        {
            decorations[i].Decorate();
        }
    }

    /// <summary>
    /// Unity editor callback: collects the decorations on this object and its children, then hides
    /// them.
    /// </summary>
    public void Reset()
    {
        decorations = gameObject.GetComponentsInChildren<RoomDecoration>();
        clear();
    }

    public void clear()
    {
        for (int i = 0, n = decorations.Length; i < n; i++)
        {
            decorations[i].Clear();
        }
    }
}
