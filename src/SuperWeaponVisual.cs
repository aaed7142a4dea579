using UnityEngine;

/// <summary>
/// Identifies a super weapon model by weaponId and sortingScore. It switches its renderer between
/// the locked shader and the default shader cached in the editor.
/// </summary>
public class SuperWeaponVisual : MonoBehaviour {
	
	#region Properties

	public WeaponID weaponId;
	public int sortingScore;
	[SerializeField] Renderer cachedRenderer;
	[SerializeField] Shader defaultShader;

	#endregion

	#region Lifecycle
	
	void Reset () {
		cacheReferences();
	}
	
	[ContextMenu("Cache references")]
	void cacheReferences () {
		cachedRenderer = GetComponentInChildren<Renderer>(true);
		defaultShader = cachedRenderer.sharedMaterial.shader;
	}
	
	#endregion

	#region Methods

	public void displayGreyed () {
		// Reading material gives this renderer its own material instance, leaving the shared asset
		// unchanged.
		cachedRenderer.material = cachedRenderer.material.setShader(MaterialSetLocked.lockedShader);
	}

	public void displayClearly () {
		cachedRenderer.material = cachedRenderer.material.setShader(defaultShader);
	}

	#endregion
	
}
