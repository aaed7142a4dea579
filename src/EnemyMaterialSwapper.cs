using UnityEngine;

/// <summary>
/// Swaps an enemy's material to the shared star material while star mode or frenzy is active.
/// </summary>
public class EnemyMaterialSwapper : MonoBehaviour 
{
	public Renderer targerRenderer;
	private Material original;

	/// <summary>
	/// Reset this instance.
	/// </summary>
	void Reset()
	{
		targerRenderer = gameObject.GetComponentInChildren<Renderer>();
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		PowerupStarmode.StarModeStarted +=StarModeActivate;
		PowerupStarmode.StarModeEnded += StarModeDeActivate;

		Frenzy.FrenzyStarted +=StarModeActivate;
		Frenzy.FrenzyEnded +=StarModeDeActivate;

		// Enemies spawned during an active effect would otherwise miss the start event.
		if(Frenzy.isInFrenzy() || PowerupStarmode.isEnabled)
		{
			StarModeActivate();
		}
	}
	/// <summary>
	/// Starmode Activate.
	/// </summary>
	public void StarModeActivate()
	{
		// Falls back to the first renderer under the root object when none is assigned.
		if(targerRenderer == null)
			targerRenderer = gameObject.transform.root.GetComponentInChildren<Renderer>();

		// A second activation without a deactivation in between (star mode and frenzy together)
		// finds the star material in place and keeps the stored original.
		if(targerRenderer.sharedMaterial != EnemyTextureAnimation.sharedMaterial)
			original = targerRenderer.material;

		targerRenderer.material = EnemyTextureAnimation.sharedMaterial;
	}
	/// <summary>
	/// Starmode DeActivate.
	/// </summary>
	public void StarModeDeActivate()
	{
		targerRenderer.material = original;
	}
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		PowerupStarmode.StarModeStarted -= StarModeActivate;
		PowerupStarmode.StarModeEnded -= StarModeDeActivate;

		Frenzy.FrenzyStarted -= StarModeActivate;
		Frenzy.FrenzyEnded -= StarModeDeActivate;;
	}

}
