/*
 * An NGUI variant that keeps one scene instance, hidden in Awake, and shows or hides it instead of
 * instantiating and destroying. Its flash follows HitCollider's button down and up events, and
 * onAttack does nothing.
 */
using UnityEngine;

public class DummyHitButtonVisualNgui : DummyHitButtonVisual
{
	private static DummyHitButtonVisualNgui Instance;

	void Awake()
	{
		Instance = this;
		NGUITools.SetActive(gameObject, false);
	}

    protected override void Start()
    {
        if(flashColor != null)
        {
            HitCollider.buttonDown += flashColor.onPressed;
            HitCollider.buttonUp += flashColor.onReleased;
            flashColor.autoResetTarget = false;
        }

        if(UIDevOptions.isUIHidden && flashColor != null)
        {
            flashColor.gameObject.SetActive(false);
        }
    }

    public override void onAttack()
    {
    }
    
    public static DummyHitButtonVisual create()
	{
		// Requires Awake to have run on a scene instance; otherwise Instance is null.
		NGUITools.SetActive(Instance.gameObject, true);
		return Instance;
	}

    private void OnDestroy()
    {
        if(flashColor != null)
        {
            HitCollider.buttonDown -= flashColor.onPressed;
            HitCollider.buttonUp -= flashColor.onReleased;
        }
    }

    public override void destroy()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
