using UnityEngine;

/// <summary>
/// Flashes overlay shader's color.
/// * Note that the dame flasher is used on multiple objects with same shader (one flasher for all objects) so the instance material property should only be used for vertex positions, not colors :)
/// </summary>
public class FlashOverlayColor : MonoBehaviour
{
	/// <summary>
	/// Off color.
	/// </summary>
	public Color off;
	/// <summary>
	/// On color.
	/// </summary>
	public Color on;
	/// <summary>
	/// Instance where objects can find the flasher.
	/// </summary>
	static FlashOverlayColor Instance;
	/// <summary>
	/// Time.
	/// </summary>
	private float t;
	/// <summary>
	/// The material.
	/// </summary>
	Material material;
	/// <summary>
	/// The renderer.
	/// </summary>
	public Renderer rend;

    /// <summary>
    /// Alert component, optional.
    /// </summary>
    EnemyAlert alert;

    /// <summary>
    /// Caches common data.
    /// </summary>
    void Awake () {
        // Stays off until an alert calls flash.
        enabled = false;

        // sharedMaterial is common to every renderer using it, so all of them flash together.
        material = rend.sharedMaterial;
        material.color = off;

        alert = gameObject.GetComponent<EnemyAlert>();

        // optional
        if (alert != null) {
            alert.alertStarted += flash;
            alert.alertEnded += endFlash;
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update () {
        // Update time -- note: this should be done per instance if update deltatimes differ per flashing objects.
        t += Time.unscaledDeltaTime * 2;

        // Set mats opacity according to current time.
        material.color = Color.Lerp(off, on, Mathf.PingPong(t, 1f));
    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable () {
        // The renderer is shown only while flashing, and OnDisable hides it again.
        rend.enabled = true;
        t = 0;
        // Each flash starts from the off color.
        material.color = off;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable () {
        rend.enabled = false;
    }

    public void flash () {
        enabled = true;
    }

    public void endFlash () {
        enabled = false;
    }
}
