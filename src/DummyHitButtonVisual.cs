/*
 * An attack-button sprite instantiated from a Resources prefab and placed near the bottom-right
 * corner of the orthographic main camera's view. onAttack raises pressed, which drives the color
 * flash when one is assigned. startAttention and stopAttention add and remove an AttentionBouncer.
 * destroy skips objects already destroyed.
 */
using UnityEngine;

public class DummyHitButtonVisual : MonoBehaviour
{
	private static GameObject prefab;

	[SerializeField]
	protected SpriteColorFlash flashColor;
	private Sprite sprite;
	private float distanceFromScreenBorderMultiplier = 1.0f;
	private float worldHeight;
	private float wordlWidth;
	private float controllerSize;
    protected AttentionBouncer attention;
    private bool isDestroyedAlready;

    public event System.Action pressed;

	protected virtual void Start()
	{
		sprite = gameObject.GetComponentInChildren<SpriteRenderer>().sprite;

        // Divides the longer screen side by the shorter. For example, 1920x1080 gives 1.78, so an
        // orthographic size of 5 gives a view 10 high and 17.8 wide.
        float ratio = (float)Mathf.Max(Screen.width, Screen.height) / (float)Mathf.Min(Screen.width, Screen.height);
        worldHeight = Camera.main.orthographicSize * 2f;
        wordlWidth = worldHeight * ratio;
        controllerSize = sprite.bounds.size.x;

        // Insets from the corner by one sprite width on each axis, measured from the world origin.
        // With the numbers above and a 1-unit sprite, the position is (8.9 - 1, -5 + 1) = (7.9,
        // -4).
        transform.position = new Vector3(
			+ wordlWidth / 2f - controllerSize * distanceFromScreenBorderMultiplier,
			- worldHeight / 2f + controllerSize * distanceFromScreenBorderMultiplier,
		0f);
		
		if(flashColor != null)
		{
			pressed += flashColor.onPressed;
            flashColor.autoResetTarget = true;
		}

        if(UIDevOptions.isUIHidden && flashColor != null)
        {
            flashColor.gameObject.SetActive(false);
        }
	}

	public static DummyHitButtonVisual create()
	{
		loadPrefab();
		GameObject instance = MonoBehaviour.Instantiate(prefab);
		
		return instance.GetComponent<DummyHitButtonVisual>();
	}

	private static void loadPrefab()
	{
		if(prefab == null)
		{
			prefab = (GameObject)Resources.Load("DummyHitButtonVisual");
		}
	}

    public virtual void onAttack()
    {
        if(pressed != null)
        {
            pressed();
        }
    }

    public void startAttention()
    {
        if(attention == null)
        {
            attention = gameObject.AddComponent<AttentionBouncer>();
        }
    }

    public void stopAttention()
    {
        if(attention != null)
        {
            // Cleared at once, since Destroy waits for the end of the frame, so a startAttention
            // in the same frame adds a new one.
            GameObject.Destroy(attention);
            attention = null;
        }
    }

    private void OnDestroy()
    {
        // Set when the object is destroyed by other means, so a later destroy call is skipped.
        isDestroyedAlready = true;
    }

    public virtual void destroy()
	{
        if(isDestroyedAlready)
        {
            return;
        }

        isDestroyedAlready = true;
		Destroy(gameObject);
	}
}
