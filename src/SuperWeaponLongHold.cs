/*
 * Runs a super weapon gauge that fills over coolDown seconds of unscaled time and announces
 * readiness with a slam text and help label. It starts the selected super on the X key or a press
 * held for longHoldEventTime. While active, the bar drains over baseDuration, then end switches it
 * back to filling. Awake hides the label, the hold fill and the whole object until onGameStart
 * shows it and resets the gauge.
 */
using UnityEngine;

public class SuperWeaponLongHold : MonoBehaviour
{
    [SerializeField] UILabel helpLabel;
    [SerializeField] UISprite m_sprite;
    [SerializeField] UI2DSprite pressedFill;
	float duration, fillValue, timeValue;
    bool isFilling, pressed;
    float holdDuration;
    bool sentReadyMessage;

    public bool isready { get; private set; }
	float baseDuration = 7f; //How long superweapon is used
	float coolDown = 25f; //how long it takes to fill the bar

    void Awake()
    {
        onGameEnd();
    }

    void onGameEnd()
    {
        NGUITools.SetActive(helpLabel.gameObject, false);
        pressedFill.enabled = false;
        NGUITools.SetActive(gameObject, false);
    }

    void onGameStart()
	{
        NGUITools.SetActive(gameObject, true);
        isFilling = true;
        fillValue = 0f;
        timeValue = 0f;
        isready = false;
        timeValue = 0f;
        updateVisuals();
		// Active time is 5 seconds plus the selected super's durations entry.
		baseDuration = 5f + PowerupSuperWeapon.durations[SuperWeaponManager.selectedSuper] * 1f;
	}

    void onButtonDown()
    {
        pressed = true;
        holdDuration = 0f;
        // Hold progress restarts from empty on every press.
        pressedFill.fillAmount = 0;
        pressedFill.enabled = true;
    }

    void onButtonUp()
    {
        pressed = false;
        pressedFill.enabled = false;
    }

    void onBecameReady()
    {
        EffectText.slamIn("SUPERWEAPON READY");
        NGUITools.SetActive(helpLabel.gameObject, true);
    }

    void Update()
    {
        if (!GameModule.isGamePaused())
        {
            if (isFilling)
            {
                timeValue += Time.unscaledDeltaTime;
                fillValue = timeValue/coolDown;
                if (!isready && fillValue >= 1f)
                {
                    onBecameReady();
                    isready = true;
                }
            }
            else
            {
                // Draining also uses unscaled time; fillValue falls from 1 to 0 as timeValue
                // counts down from baseDuration.
                timeValue -= Time.unscaledDeltaTime;
                fillValue = timeValue/baseDuration;
                if (timeValue <= 0)
                {
                    end();
                }
            }
            updateVisuals();

            if (Input.GetKeyUp(KeyCode.X))
                UI_Activate();

            // Hold progress builds only while ready; after 0.25s held, the fill shows 0.25/0.5,
            // which is half.
            if (isready && pressed)
            {
                holdDuration += Time.unscaledDeltaTime;
                updatePressedFill();
                if (holdDuration >= longHoldEventTime)
                {
                    UI_Activate();
                    // UI_Activate has already cleared pressed and holdDuration, so this mainly
                    // hides the hold fill.
                    onButtonUp();
                }
            }
        }
    }

    float longHoldEventTime = 0.5f;

    void updatePressedFill()
    {
        pressedFill.fillAmount = holdDuration / longHoldEventTime;
    }

    public void UI_Activate()
    {
        if (isready)
        {
            holdDuration = 0f;
            pressed = false;
            isready = false;
            isFilling = false;
            timeValue = baseDuration;
            activate();
        }
    }

    void end()
    {
        isFilling = true;
        // isready stays false from UI_Activate, so the next fill must reach 1 again before
        // onBecameReady repeats.
        timeValue = 0f;
    }

    void activate()
    {
        NGUITools.SetActive(helpLabel.gameObject, false);
        PowerupSuperWeapon.StartPowerUp(SuperWeaponManager.selectedSuper);
    }

	void updateVisuals()
	{
		m_sprite.fillAmount = fillValue;
	}
}
