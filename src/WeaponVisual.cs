/*
 * Swaps the shader on a child renderer's material between a shared locked shader and the shader
 * captured when references were cached. Once OnDestroy sets the destroyed flag, both display calls
 * return without touching the renderer.
 */
using UnityEngine;

public class WeaponVisual : MonoBehaviour
{
	[SerializeField] Renderer cachedRenderer;
	[SerializeField] Shader defaultShader;
	
	public WeaponID weaponID;
	
	public bool isDestroyed
	{
		get;
		private set;
	}
	
	
	// editor
	void Reset()
	{
		cacheReferences();
	}
	
	[ContextMenu("Cache references")]
	void cacheReferences()
	{
		cachedRenderer = GetComponentInChildren<Renderer>(true);
		// Reads the shared material, so the remembered shader is the one before any per-instance
		// swap.
		defaultShader = cachedRenderer.sharedMaterial.shader;		
	}

	// public interface

	public void displayGreyed()
	{
		if (isDestroyed) return;
		
		// Unity's Renderer.material hands this renderer its own material instance, so other
		// objects sharing the material keep their look.
		cachedRenderer.material = cachedRenderer.material.setShader(MaterialSetLocked.lockedShader);
	}
	
	public void displayClearly()
	{
		if (isDestroyed) return;
		
		cachedRenderer.material = cachedRenderer.material.setShader(defaultShader);
	}
	
	// callbacks
	void OnDestroy()
	{
		isDestroyed = true;
	}
}
