/*
 * Stores the low-quality choice under the key quality and applies it as a Unity quality level.
 * Listeners are told about each change through gameQualityChanged. initLevel subscribes the level
 * switch and fires the event at once, so the saved setting takes effect at startup.
 */
using UnityEngine;

public class GameQuality : MonoBehaviour
{
    private const string dataKey = "quality";
    private static BoolContainer qualityContainer;

    public static event System.Action<bool> gameQualityChanged;

    #region Properties
    public static bool lowQuality
    {
        get;
        private set;
    }

    public static bool isUsingLowQuality
    {
        get
        {
            // The container is created on first read; the setter relies on a read having happened
            // first, as setNextQuality does.
            if (qualityContainer == null)
            {
                qualityContainer = DataContainer.create<BoolContainer>(dataKey);
            }
            return qualityContainer.data;
        }
        set
        {
            qualityContainer.data = value;
            qualityContainer.save();
            if (gameQualityChanged != null)
            {
                // Sends the stored value after saving, so listeners see what was persisted.
                gameQualityChanged(isUsingLowQuality);
            }
        }
    }
    #endregion Properties


    public static void initLevel()
    {
        gameQualityChanged += updateGraphiscLevel;
        if (gameQualityChanged != null)
        {
            gameQualityChanged(isUsingLowQuality);
        }
    }

    private static void updateGraphiscLevel(bool _lowQuality)
    {
        if (_lowQuality)
        {
            // Low quality uses level index 1, otherwise 2; the true argument also applies the
            // expensive changes.
            QualitySettings.SetQualityLevel(1, true);
        }
        else
        {
            QualitySettings.SetQualityLevel(2, true);
        }
    }

    public static void setNextQuality()
    {
        isUsingLowQuality = !isUsingLowQuality;
    }

    public static void clearListener()
    {
        gameQualityChanged -= updateGraphiscLevel;
    }
}
