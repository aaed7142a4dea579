using UnityEngine;

/// <summary>
/// Swaps in a scrolling star material during star mode; Update runs only while star mode is on.
/// </summary>
public class TextureAnimation : MonoBehaviour
{
    [SerializeField] private Material starMaterial;
    private Material original;

    private float offset;
    private float scrollSpeed = 5f;
    private float offsetX = 1f;
    private float offsetY = 1f;

    public SkinnedMeshRenderer targerRenderer;

    private void Awake()
    {
        //When Game awakes, it makes a new version of the metarial to play with so the original will not change
        starMaterial = Instantiate(starMaterial);

        //Sets the target renderer for whichever character gets instantiated
        if (targerRenderer == null)
        {
            // With no renderer assigned, the first SkinnedMeshRenderer under the root object is
            // used.
            targerRenderer = gameObject.transform.root.GetComponentInChildren<SkinnedMeshRenderer>();
        }

        //stores the default material in original
        original = targerRenderer.material;

        //Listerns events are set for star mode starting and end of star mode.
        PowerupStarmode.StarModeStarted += StarModeActivate;
        PowerupStarmode.StarModeEnded += StarModeDeActivate;

        //Script is set to deactivate
        enabled = false;
    }

    public void setMaterial(Material _material)
    {
        starMaterial = _material;
    }

    // Functions for when the star power up is activated and deactivated
    public void StarModeActivate()
    {
        // The current material is read again on activation so any change since Awake is restored
        // later.
        original = targerRenderer.material;
        targerRenderer.material = starMaterial;

        Activate();
    }

    public void StarModeDeActivate()
    {
        targerRenderer.material = original;


        Deactivate();
    }

    //When activated, the update will run, from time to time, will do the loop of the star effect
    private void Update()
    {
		
		// Offset goes from 0 to 5 each second and wraps, for example 1.3 seconds gives 1.5.
		offset = Time.time % 1 * scrollSpeed;

		starMaterial.SetTextureOffset ("_MainTex", new Vector2(offsetX * offset, offsetY * offset));

    }

    //When script is destroyed, it stops listening to the events
    private void OnDestroy()
    {
        PowerupStarmode.StarModeStarted -= StarModeActivate;
        PowerupStarmode.StarModeEnded -= StarModeDeActivate;
    }

    //Activates and deactivates script
    private void Activate()
    {
        enabled = true;
    }

    private void Deactivate()
    {
        enabled = false;
    }
}
