/*
 * Blends a sprite's color from releasedColor toward pressedColor as a value moves between 0 and 1,
 * on a SpriteRenderer or an NGUI sprite. Presses and releases set the target, and Update eases
 * toward it using unscaled time, so a paused timescale doesn't stall it.
 */
using UnityEngine;

public class SpriteColorFlash : MonoBehaviour
{

	public Color releasedColor;
	public Color pressedColor;
	public SpriteRenderer srenderer;
	public bool useNgui;
	public UI2DSprite nguiSprite;
	private float currentValue;
	private float targetValue;
	private float speed = 10;
	public bool autoResetTarget;
	void Start()
	{
		GameModule.exitGame += resetColors;
		resetColors();
	}
	public void onPressed()
	{
		// A press during frenzy leaves the target unchanged.
		if (!Frenzy.isInFrenzy())
		{
			targetValue = 1;
		}
	}

	void OnDestroy()
	{
		GameModule.exitGame -= resetColors;
	}
	private void resetColors()
	{
		targetValue = 0;
		currentValue = 0;
		if (useNgui)
			nguiSprite.color = releasedColor;
		else
			srenderer.color = releasedColor;
	}
	public void onReleased()
	{
		targetValue = 0;
	}
	void Update()
	{
		// With autoResetTarget, a press becomes a single flash: once the value reaches 1, the
		// target drops back to 0.
		if (autoResetTarget && currentValue == 1)
		{
			targetValue = 0;
		}
		currentValue = Mathf.MoveTowards(currentValue, targetValue, speed * Time.unscaledDeltaTime);
		if (useNgui)
			nguiSprite.color = Color.Lerp(releasedColor, pressedColor, currentValue);
		else
			srenderer.color = Color.Lerp(releasedColor, pressedColor, currentValue);

	}
}
