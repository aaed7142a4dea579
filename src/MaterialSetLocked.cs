/*
 * Switches every cached renderer among three shaders: the original one, a locked shader and a
 * mystery shader. The last two are static and are taken once from the "menuMaterial" and
 * "silhouetteMaterial" resources. cacheReferences, run from the context menu, stores the renderers
 * and the original shader in serialized fields, so the set methods depend on it having been run.
 */
using UnityEngine;


public class MaterialSetLocked : MonoBehaviour
{
	#region public properties
	public static Shader lockedShader;
	public static Shader mysteryShader;
	#endregion
	#region private properties
	[SerializeField]
	private Renderer[] cachedRenderers;
	[SerializeField]
	private Shader originalShader;
	#endregion

	#region public methods
	//------------------------------------------
	public static void load()
	{
		// Each shader is loaded only while still unset, so repeated calls cost nothing after the
		// first.
		if(lockedShader == null)
		{
			Material material				= (Material)Resources.Load("menuMaterial");
			lockedShader					= material.shader;
		}
		if(mysteryShader == null)
		{
			Material material				= (Material)Resources.Load("silhouetteMaterial");
			mysteryShader					= material.shader;
		}
	}
	//------------------------------------------
	[ContextMenu("Cache references")]
	public void cacheReferences()
	{
		load();
		cachedRenderers						= gameObject.GetComponentsInChildren < Renderer > ();
		// The first renderer's shader is stored as the original for all of them, and there must be
		// at least one renderer.
		originalShader						= cachedRenderers[0].sharedMaterial.shader;
	}
	//------------------------------------------
	public void setMystery()
	{
		doToAll(setMysteryShader);
	}
	//------------------------------------------
	public void setLocked()
	{
		doToAll(setLockedShader);
	}
	public void setUnlocked()
	{
		doToAll(setColorUnlocked);
	}
	//------------------------------------------
	#endregion
	#region private methods
	//------------------------------------------
	private void doToAll(System.Action < Renderer > _action)
	{
		// Applies _action to each cached renderer in order; cachedRenderers must already be
		// filled.
		int count					= cachedRenderers.Length;
		for (int loop = 0 ; loop < count; loop ++)
		{
			_action(cachedRenderers[loop]);
		}
	}
	//------------------------------------------
	private void setMysteryShader(Renderer _renderer)
	{
		
		// Reading Renderer.material gives this renderer its own material instance, so the shader
		// change does not reach the shared material asset.
		_renderer.material			= _renderer.material.setShader(mysteryShader);
	}
	
	private void setLockedShader(Renderer _renderer)
	{
		
		_renderer.material			= _renderer.material.setShader(lockedShader);
	}
	
	private void setColorUnlocked(Renderer _renderer)
	{
		
		_renderer.material			= _renderer.material.setShader(originalShader);
	}
	#endregion
}
