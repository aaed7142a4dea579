using System;
using UnityEngine;

public class GameInitialization : MonoBehaviour
{
    const string PATH_START_COUNT_DATA = "StartCount";
    const string PATH_TUTORIAL_COMPLETION_DATA = "TutorialPlayed";

    static IntContainer gameStartCountData;
    static BoolContainer tutorialCompletionData;

    public static event Action initializationCompleteEvent;

    [SerializeField]
    UIRoot uiRoot;

    public static int gameStartCount
    {
        get
        {
            return gameStartCountData.data;
        }
    }

    public static bool isTutorialCompleted
    {
        get
        {
            return tutorialCompletionData.data;
        }
        set
        {
            tutorialCompletionData.data = value;
            tutorialCompletionData.save();
        }
    }

    public static bool isInitialized
    {
        get;
        private set;
    }

    void Awake()
    {
        Application.targetFrameRate = 30;
        DisplaySize.instance.uiRoot = uiRoot;
        DisplaySize.instance.CalculateSize();

        GameState.initializeOutsideFieldInitializers();

        gameStartCountData = DataContainer.create<IntContainer>(PATH_START_COUNT_DATA);

        if (gameStartCountData.data == 0)
        {
            GameEntryState.designatedEntryState = GameEntryState.DirectToPlay;
        }
        else
        {
            GameEntryState.designatedEntryState = GameEntryState.DefaultToMenu;
        }

        gameStartCountData.data++;

        tutorialCompletionData = DataContainer.create<BoolContainer>(PATH_TUTORIAL_COMPLETION_DATA);

        AudioManager.init();

#if VALVORIO_USE_ADS
        ValvorioAdSystem.initialize();
#endif
        ValvorioUniRate.initialize();
        ThemeManager.initialize();
        WeaponManager.initialize();
        SuperWeaponManager.initialize();
        UpgradeManager.initialize();

        ValvorioGame.initialize();
        TopGameState.initialize();

        GameModule.ensureInitialization();

        GameStats.initialize();
        MaterialSetLocked.load();
        ValvorioAnalytics.initialize();
    }

    void Start()
    {
        if (initializationCompleteEvent != null)
        {
            initializationCompleteEvent();
        }

        isInitialized = true;

        gameStartCountData.save();
    }
}
