/*
 * Holds inspector settings for a sphere gizmo and draws nothing itself.
 */
using UnityEngine;

public class Gizmosphere : MonoBehaviour  
{
	public bool useRadius;
	public bool forceAlpha = true;
	
	public float radius = 1f;
	public Color gizmoColor = Color.red; 
}
