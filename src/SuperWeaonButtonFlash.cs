/*
 * Colours a sprite while the super weapon is ready: the static ready event enables this component
 * so Update runs, and the ended event sets the fixed colour and disables it.
 */
using UnityEngine;

public class SuperWeaonButtonFlash : MonoBehaviour
{
    [SerializeField] UISprite m_Sprite;
    [SerializeField] Color32 deactivate;
    [SerializeField] Gradient gradient;
    
    void Awake()
    {
        SuperWeaponButton.superWeaponEnded += onSuperweaponDeactivate;
        SuperWeaponButton.superWeaonReady += onSuperWeaponActivate;

        onSuperweaponDeactivate();
    }

    void OnDestroy()
    {
        SuperWeaponButton.superWeaponEnded -= onSuperweaponDeactivate;
        SuperWeaponButton.superWeaonReady -= onSuperWeaponActivate;
    }

    void onSuperWeaponActivate()
    {
        enabled = true;
    }

    void onSuperweaponDeactivate()
    {
        m_Sprite.color = deactivate;
        enabled = false;
    }

    void Update()
    {
        // Runs one gradient cycle per two seconds of scaled time; at 3s, Repeat(1.5, 1) gives 0.5.
        m_Sprite.color = gradient.Evaluate(Mathf.Repeat(Time.time*.5f, 1f));
    }
}
