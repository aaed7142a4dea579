/*
 * Makes one runtime copy of the star material, exposes it as sharedMaterial for
 * EnemyMaterialSwapper to put on enemy renderers, and scrolls its texture while star mode or
 * frenzy runs. The component enables itself on their start events and disables itself on their end
 * events, so Update, and with it the scrolling, runs only while it is enabled. Initialize creates
 * the instance from the "EnemyTextureAnimation" resource.
 */
using UnityEngine;

public class EnemyTextureAnimation : MonoBehaviour 
{
	[SerializeField]
	private Material starMaterial;

	private float offset;
	private float scrollSpeed = 2f;
	private float offsetX = 1f;
	private float offsetY = 1f;

	public static Material sharedMaterial{ get; private set;}
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// Instantiating means the scrolling changes a copy instead of the material asset; if more
		// than one instance wakes, sharedMaterial holds the copy made by the last one.
		sharedMaterial = starMaterial = Instantiate(starMaterial);
		PowerupStarmode.StarModeStarted +=StarModeActivate;
		PowerupStarmode.StarModeEnded += StarModeDeActivate;
		Frenzy.FrenzyStarted +=StarModeActivate;
		Frenzy.FrenzyEnded +=StarModeDeActivate;
		enabled = false; 
	}
	/// <summary>
	/// Starmode Activate.
	/// </summary>
	public void StarModeActivate()
	{
		Activate();
	}
	/// <summary>
	/// Starmode DeActivate.
	/// </summary>
	public void StarModeDeActivate()
	{
		Deactivate();
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// Offset repeats every second and lies in [0, 2); at Time.time 10.25 it is 0.5, giving a
		// texture offset of (0.5, 0.5).
		offset = (Time.time % 1) * scrollSpeed;

		starMaterial.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY) * offset);
	}
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		PowerupStarmode.StarModeStarted -= StarModeActivate;
		PowerupStarmode.StarModeEnded   -= StarModeDeActivate;
		Frenzy.FrenzyStarted            -= StarModeActivate;
		Frenzy.FrenzyEnded              -= StarModeDeActivate;
	}
	/////////////////////////////////////////////////////////////
	#region private methods 
	//---------------------------------------
	private void Activate()
	{
		enabled = true;
	}
	//---------------------------------------
	private void Deactivate()
	{
		enabled = false;
	}
	#endregion
	/////////////////////////////////////////////////////////////
	#region api
	//---------------------------------------
	public static void Initialize()
	{
		ResourcesHelper.LoadAndInstantiate("EnemyTextureAnimation");
	}	
	#endregion
}
