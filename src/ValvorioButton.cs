/*
 * Drives one themed NGUI button. A press raises its ValvorioEvent through EventManager, but only
 * while the cooldown Timer shared by every ValvorioButton is not running, so one firing blocks
 * presses on all buttons for GLOBAL_COOLDOWN seconds. The serialized references serve the helpers:
 * container and cachedCollider for collider sizing, background for the enabled look, and label and
 * icon for content and draw order. cacheComponents can fill a missing collider or widget reference
 * before scaleCollider reads it.
 */
using UnityEngine;

/// <summary>
/// Themed button that fires its ValvorioEvent on press, gated by one cooldown shared by every
/// ValvorioButton.
/// </summary>
public class ValvorioButton : MonoBehaviour
{


    // --------------------------------------------------------------------------- 
    // Cached GameObjects 
    // --------------------------------------------------------------------------- 
    #region Cached variable declarations
    [SerializeField] UIEventTrigger eventTrigger;
    [SerializeField] ValvorioEvent valvorioEvent;
    [SerializeField] UIWidget container;
    [SerializeField] BoxCollider cachedCollider;
    [SerializeField] ValvorioUIBackground background;
    [SerializeField] ValvorioLabel label;
    [SerializeField] ValvorioIcon icon;
    #endregion

    // --------------------------------------------------------------------------- 
    // Properties
    // --------------------------------------------------------------------------- 
    public const float GLOBAL_COOLDOWN = 0.3f;
    /// <summary>
    /// Static, so every ValvorioButton checks and restarts the same timer; it is created on first
    /// access through cooldown.
    /// </summary>
    static Timer m_cooldown;
    static public Timer cooldown
    {
        get
        {
            if (m_cooldown == null)
            {
                m_cooldown = Timer.create();
            }
            return m_cooldown;
        }
    }

    // --------------------------------------------------------------------------- 
    // Public Variables 
    // --------------------------------------------------------------------------- 

    public const float DEFAULT_COLLIDER_SCALE = 1f;
    public float colliderScale = DEFAULT_COLLIDER_SCALE;

    // --------------------------------------------------------------------------- 
    // Context Commands 
    // --------------------------------------------------------------------------- 

    [ContextMenu("Scale Collider")]
    public bool scaleCollider()
    {
        // A missing collider is logged as an error and a missing widget as a warning; in both
        // cases nothing is resized and false is returned.
        if(cachedCollider == null)
        {
            Debug.LogError(name + " is missing BoxCollider reference.");
            return false;
        }
        if(container == null)
        {
            Debug.LogWarning(name + " is missing UIWidget reference.");
            return false;
        }
        // Example: a 200 x 80 widget with colliderScale 1.2 gives a 240 x 96 collider; the Vector2
        // result converts with z set to 0.
        cachedCollider.size = container.localSize * colliderScale;
        // Turning off the widget's automatic resizing keeps it from overwriting the size just set.
        container.autoResizeBoxCollider = false;
        return true;
    }

    // --------------------------------------------------------------------------- 
    // Public functions
    // --------------------------------------------------------------------------- 

    public void setupDepth(int _startDepth)
    {
        // Post-increments hand out consecutive depths: starting at 10, the container gets 10,
        // background 11, icon 12 and label 13, so the label draws over the rest. All four
        // references must be set.
        container.depth = _startDepth++;
        background.sprite.depth = _startDepth++;
        icon.icon.depth = _startDepth++;
        label.label.depth = _startDepth++;
    }

    // --------------------------------------------------------------------------- 
    // Private functions
    // --------------------------------------------------------------------------- 

    void defaultSetup()
    {
        // The Contains check keeps a repeated run from adding a second copy of this handler, and
        // SetDirty marks the trigger changed so the editor keeps the new entry.
        EventDelegate simpleSignal = new EventDelegate(UI_simpleSignal);
        if (!eventTrigger.onPress.Contains(simpleSignal))
        {
            eventTrigger.onPress.Add(simpleSignal);
        }

        NGUITools.SetDirty(eventTrigger);
    }
    public void UI_simpleSignal()
    {
        // Presses while the shared timer runs are dropped, including presses on other buttons;
        // otherwise the event fires and the timer restarts.
        if (cooldown.isRunning)
        {
            return;
        }
        EventManager.TriggerEvent(valvorioEvent);
        cooldown.setTimer(GLOBAL_COOLDOWN, null, false);
    }
    public void setText(string _text)
    {
        // Null or empty text keeps the label's current text but still shows the label and hides
        // the icon.
        if (!string.IsNullOrEmpty(_text))
        {
            label.setText(_text);
        }
        label.gameObject.SetActive(true);
        icon.gameObject.SetActive(false);
    }
    public void setIcon(string _spriteName)
    {
        if (!string.IsNullOrEmpty(_spriteName))
        {
            icon.setSprite(_spriteName);
        }
        icon.gameObject.SetActive(true);
        label.gameObject.SetActive(false);
    }
    public void disable()
    {
        background.setState(SpriteDisplayState.Disabled);
    }
    public void enable()
    {
        background.setState(SpriteDisplayState.Enabled);
    }
    public void cacheComponents()
    {
        // Only references that are still null are filled, so ones set in the inspector stay; each
        // takes the first match found among the children.
        if(cachedCollider == null)
        {
            cachedCollider = this.GetComponentsInChildrenFirstSingleFound<BoxCollider>(true);
        }
        if(container == null)
        {
            container = this.GetComponentsInChildrenFirstSingleFound<UIWidget>(true);
        }
    }
}
