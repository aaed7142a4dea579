// Stand-in for TimedTrailRenderer (a community trail script the game used, not rebuilt): only the
// component and its `emit` switch, which ToggleTrailRenderer sets. Nothing is drawn.
using UnityEngine;

public class TimedTrailRenderer : MonoBehaviour
{
    /// <summary>Whether the trail would emit new segments.</summary>
    public bool emit = true;
}
