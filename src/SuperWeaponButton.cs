/*
 * Drives a super weapon gauge that fills over coolDown seconds, announces readiness, and starts
 * the selected super on a button press or the X key. The bar then drains over finalDuration, and
 * end resets it and raises superWeaponEnded. Game start shows the button but leaves the component
 * disabled, and entering room 2 enables Update. Only then does filling begin.
 */
using UnityEngine;

public class SuperWeaponButton : MonoBehaviour
{
    [SerializeField] UISprite m_sprite;
    float fillValue, timeValue;
    bool isFilling;

    public bool isready { get; private set; }
    float finalDuration = 7f; //How long superweapon is used
    float coolDown = 30f; //how long it takes to fill the bar

    public GameObject buttonRoot;
    [SerializeField] Collider buttonCollider;
    public static event System.Action superWeaonReady, superWeaponEnded;

    void Awake()
    {
        GameModule.gameStarting += onGameStart;
        GameModule.gameEnded += onGameEnd;
        Room.roomEnteredEvent += onRoomEnter;

        // Awake runs onGameEnd so the button starts hidden, disabled and reset, which also raises
        // superWeaponEnded once.
        onGameEnd();
    }

    void OnDestroy()
    {
        GameModule.gameStarting -= onGameStart;
        GameModule.gameEnded -= onGameEnd;
        Room.roomEnteredEvent -= onRoomEnter;
    }

    //Hide button
    void onGameEnd()
    {
        end();
        enabled = false;
        NGUITools.SetActive(buttonRoot, false);
    }

    void onRoomEnter(int _roomNumber)
    {
        // Update only runs once room 2 is entered, so the cooldown does not advance before then.
        if (_roomNumber == 2)
            enabled = true;
    }

    void onGameStart()
    {
        NGUITools.SetActive(buttonRoot, true);
        isFilling = true;
        fillValue = 0f;
        timeValue = 0f;
        isready = false;
        timeValue = 0f;
        updateVisuals();
        // Active time is 5 seconds plus the selected super's durations entry; an entry of 3 gives
        // 8 seconds.
        finalDuration = 5f + PowerupSuperWeapon.durations[SuperWeaponManager.selectedSuper] * 1f;
        enabled = false;
    }

    void onBecameReady()
    {
        buttonCollider.enabled = true;
        AudioManager.playEffect(AudioID.SuperWeaponReloaded);
        EffectText.slamIn("SPECIAL WEAPON\nREADY");

        if (superWeaonReady != null)
            superWeaonReady();
    }

    void Update()
    {
        if (!GameModule.isGamePaused())
        {
            if (isFilling)
            {
                // Filling uses unscaled time, so slow motion does not stretch the cooldown; after
                // 15s, fillValue is 15/30 = 0.5.
                timeValue += Time.unscaledDeltaTime;
                fillValue = timeValue/coolDown;
                // The isready check makes the ready announcement fire once per fill, even though
                // fillValue keeps rising past 1.
                if (!isready && fillValue >= 1f)
                {
                    onBecameReady();
                    isready = true;
                }
            }
            else
            {
                // Draining uses scaled deltaTime, so the active period follows game time as
                // fillValue falls from 1 to 0.
                timeValue -= Time.deltaTime;
                fillValue = timeValue/finalDuration;
                if (timeValue <= 0)
                {
                    end();
                }
            }
            updateVisuals();

            if (Input.GetKeyUp(KeyCode.X))
                UI_Activate();
        }
    }

    public void UI_Activate()
    {
        // Presses do nothing until the bar is full, and clearing isready first stops a second
        // press or the X key from restarting it.
        if (isready)
        {
            isready = false;
            isFilling = false;
            timeValue = finalDuration;
            activate();
        }
    }

    void end()
    {
        // end also runs on game end, so listeners get superWeaponEnded then too.
        buttonCollider.enabled = false;
        isFilling = true;
        fillValue = 0f;
        timeValue = 0f;
        isready = false;
        timeValue = 0f;

        if (superWeaponEnded != null)
            superWeaponEnded();
    }

    void activate()
    {
        PowerupSuperWeapon.StartPowerUp(SuperWeaponManager.selectedSuper);
    }

    void updateVisuals()
    {
        m_sprite.fillAmount = fillValue;
    }
}
