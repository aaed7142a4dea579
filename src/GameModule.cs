/*
 * Runs one game session in a scene. ensureInitialization sets up every subsystem and pool,
 * subscribes to game-state events, creates the player, and starts a coroutine that frees memory,
 * builds the first room and characters, and sets isInitialized. startGame does nothing until that
 * flag is set. It runs on entering the game state, or straight after preparation if that state is
 * already active. Pausing and resuming set a static flag, pause or resume timers and remove or
 * recreate controllers. OnDestroy undoes the subscriptions and clears static pools, so the next
 * scene load starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameModule : MonoBehaviour 
{
    /// <summary>
    /// Sets the list capacity and how many Player objects createPlayers builds.
    /// </summary>
    private const int PLAYER_COUNT = 1;
    private static GameModule m_instance;
    private bool isInitialized;
    private static bool gameIsPaused;
    private GameCamera cameraController;
    private ControllerTutorial controllerTutorial;
    public static event System.Action gameStarting;
    public static event System.Action gamePaused;
    public static event System.Action gameResumed;
    public static event System.Action gameEnded;
    public static event System.Action exitGame;
    public static bool hasInGameBeenInitializedOnce = false;
    public List<Player> players = new List<Player>(PLAYER_COUNT);

    #region Properties
    /// <summary>
    /// Finds the scene's GameModule on first use and caches it; OnDestroy clears the cache so the
    /// next scene's module is found again.
    /// </summary>
    public static GameModule instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<GameModule>();
            }
            return m_instance;
        }
    }

    #endregion Properties


    public static void ensureInitialization()
    {
        // Runs the full initialize on the module found in the scene.
        instance.initialize();
    }


    public static bool isGamePaused()
    {
        return gameIsPaused;
    }

    #region Unity
    /// <summary>
    /// Every subscription made in initialize is removed here. The static pools and shuffles are
    /// cleared so pooled objects from this scene are not reused after a reload.
    /// </summary>
    void OnDestroy()
    {
        EventManager.StopListening(ValvorioEvent.PlayerDeath, onPlayerDeath);
        TopGameState.anyMenuState.enterStateEvent -= onEnterMenu;
        ValvorioGame.loadTransitionEvent -= loadDuringTransition;
        CharacterSelector.characterChangedEvent -= resetCharacter;
        TopGameState.anyGameState.enterStateEvent -= onEnterGame;
        TopGameState.anyGameState.exitStateEvent -= onExitGame;
        GameState.pauseGameState.enterStateEvent -= onPause;
        GameState.pauseGameState.exitStateEvent -= onResume;
        ExtinguishersShuffle.clear();
        hasInGameBeenInitializedOnce = false;
        // Makes the next instance access search the new scene.
        m_instance = null;
        DamageParticles.clearPool();
        DeathParticlesSingleColor.clearPool();
        // Also stops a pending releaseMemoryThenPrepareGame.
        StopAllCoroutines();
        Room.clear();
        RoomBodyPool.clear();
        sendMessageToAllObjectsInScene("OnPrepareScene");
        CubicleLoadingShuffle.clear();
        GameScores.clearListeners();
    }
    #endregion Unity


    #region Private Functions

    private void initialize()
    {
        // Stops startGame from running until prepareGameScene finishes.
        isInitialized = false;

        // Runs before DamageParticles.initPool, which reads the stored quality setting.
        GameQuality.initLevel();

        FloorMaterialReplace.fetchMaterials();

        // Each handler is removed before it is added, so repeated initialize calls keep a single
        // subscription.
        TopGameState.anyMenuState.enterStateEvent -= onEnterMenu;
        TopGameState.anyMenuState.enterStateEvent += onEnterMenu;

        ValvorioGame.loadTransitionEvent -= loadDuringTransition;
        ValvorioGame.loadTransitionEvent += loadDuringTransition;

        CharacterSelector.characterChangedEvent -= resetCharacter;
        CharacterSelector.characterChangedEvent += resetCharacter;

        TopGameState.anyGameState.enterStateEvent -= onEnterGame;
        TopGameState.anyGameState.enterStateEvent += onEnterGame;

        TopGameState.anyGameState.exitStateEvent -= onExitGame;
        TopGameState.anyGameState.exitStateEvent += onExitGame;

        ExtinguishersShuffle.Initialize();
       
        CoinManager.init();

        RoomBodyPool.load();

        EnemyTextureAnimation.Initialize();
        ValvorioCurves.loadInstance();
        CubicleLoadingShuffle.Initialize();
        FrameDecoration.loadDecorations();

        GridItems.Initialize();

        cameraController = GameCamera.Instance;

        GameScores.initialize();

        EnemySpawner.oneTimeInitialization();

        gameObject.AddComponent<Frenzy>();

        gameObject.AddComponent<StarRain>();

        gameObject.AddComponent<PropBreakPool>();

        gameObject.AddComponent<ValvorioAchievements>();

        gameObject.AddComponent<ValvorioLeaderBoards>();

        // Pools rotate, so a sixth hit at once restarts the oldest hit effect.
        DamageParticles.initPool(5);

        DeathParticlesSingleColor.initPool(1);

        gameObject.AddComponent<DeathParticlePool>();


        gameObject.AddComponent<EffectLibrary>();

        optimizeEffectPerfomance();


        createPowerUps();

        LightningParticles.Init();

        gameObject.AddComponent<BouncyPowerupSpawner>();

        gameObject.AddComponent<CharacterSelector>();

        ItemGrid.initializeDefaultMonitorShuffle();
        ObjectDestroyer.create();

        EventManager.StartListening(ValvorioEvent.PlayerDeath, onPlayerDeath);

        GameState.pauseGameState.enterStateEvent -= onPause;
        GameState.pauseGameState.enterStateEvent += onPause;

        GameState.pauseGameState.exitStateEvent -= onResume;
        GameState.pauseGameState.exitStateEvent += onResume;

        Room.shuffleRoomOrder();

		hasInGameBeenInitializedOnce = true;

        EffectText.Initialize();

        // The players must exist before loadDuringTransition, because prepareGameScene calls
        // resetCharacter, which walks the list.
        createPlayers();

        loadDuringTransition();
	}

    private void optimizeEffectPerfomance()
    {
        DamagePoint.minForceValue = 0.1f;
        PropBreakEffect.setMinimumTimeForDeprisAudio(0.05f);
    }

    private void createPowerUps()
    {
        gameObject.AddComponent<PowerupFreeze>();
        gameObject.AddComponent<SuperSize>();
        gameObject.AddComponent<PowerupSpeed>();
        gameObject.AddComponent<PowerupStarmode>();
        gameObject.AddComponent<PowerupSuperWeapon>();
    }

    private void onPause()
    {
        // Timers pause and controllers are removed after listeners are told.
        gameIsPaused = true;
        if (gamePaused != null)
        {
            gamePaused();
        }

        Timer.globalPause();
        hideControllers();
    }


    private void onResume()
    {
        gameIsPaused = false;
        // Controllers come back before listeners hear of the resume; timers resume last.
        showControllers();
        if (gameResumed != null)
        {
            gameResumed();
        }

        Timer.globalResume();
    }

    private void loadDuringTransition()
    {
        EnemySpawner.setEnemiesAllowed(true);

        // Runs as a coroutine on this component so the scene builds after memory is released.
        StartCoroutine(releaseMemoryThenPrepareGame());
    }

    private void onEnterGame()
    {
        startGame();
    }

    private void onPlayerDeath()
    {
        // Input goes first, then listeners are told the game ended.
        hideControllers();
        if (gameEnded != null)
        {
            gameEnded();
        }
    }

    private void onExitGame()
    {
        if (exitGame != null)
        {
            exitGame();
        }

        // Removes each player's controller and character once listeners have handled the exit.
        destroyCharacters();
    }


    private void onEnterMenu()
    {
        EnemySpawner.setEnemiesAllowed(false);
    }

    private void sendMessageToAllObjectsInScene(string _methodName)
    {
        // Only active game objects are found; DontRequireReceiver skips objects without the method
        // without an error.
        Object[] sceneObjects = FindObjectsOfType(typeof(GameObject));

        for (int i = sceneObjects.Length - 1; i > -1; i--)
        {
            GameObject sceneObject = (GameObject)sceneObjects[i];
            sceneObject.SendMessage(_methodName, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void resetCharacter()
    {
        // Controllers stay hidden after this until startGame or a resume calls showControllers.
        destroyCharacters();

        createCharacters();

        // Needs the character of player 0, so createCharacters must come first.
        UpdateWeapon();

        hideControllers();
    }

    private Room getFirstRoomSetup(bool firstLoad = false)
    {
        // Tells every active object the scene is about to change before the room is built.
        sendMessageToAllObjectsInScene("OnPrepareScene");
        GameObject obj;
        if (firstLoad)
        {
            obj = Room.getRandomPrefab();
        }
        else
        {            
            // prepareGameScene calls this without an argument, so the fixed start room is used.
            obj = Room.getStartRoomPrefab();
        }
        
        GameObject roomInstance = Instantiate(obj);
        Room newRoom = roomInstance.GetComponent<Room>();

        RoomBody body = RoomBodyPool.getNext(true);
        body.transform.position = newRoom.transform.position;
        // The room is parented to a pooled RoomBody placed at the room's position, and the room is
        // given that body and its door.
        roomInstance.transform.parent = body.transform;
        newRoom.setRoomBody(body);
        newRoom.setDoor(body.door);

        return newRoom;
    }

    private void createPlayers()
    {
        // With PLAYER_COUNT of 1 this rebuilds a single Player with index 0.
        players.Clear();
        for (int i = 0; i < PLAYER_COUNT; i++)
        {
            players.Add(new Player());
            players[i].playerIndex = i;
        }

    }

    private void UpdateWeapon()
    {
        PlayerCharacter playerCharacter = players[0].characterGameObject.GetComponent<PlayerCharacter>();

        playerCharacter.setSpecifiedWeapon(WeaponManager.selectedWeapon);
    }


    private void createCharacters()
    {
        for (int i = 0; i < players.Count; i++)
        {
            players[i].createCharacter();
        }

    }

    private void destroyCharacters()
    {
        // Tutorial cleanup runs first, then each player's controller is removed before its
        // character.
        if (controllerTutorial != null)
        {
            controllerTutorial.stopGenericAttention();
            controllerTutorial.onControllerGroupRemovalCleanup();
        }

        for (int i = 0; i < players.Count; i++)
        {
            players[i].destroyController();
            players[i].destroyCharacter();
        }
    }

    private void showControllers()
    {
        for (int i = 0; i < players.Count; i++)
        {
            players[i].createController();
        }
    }

    private void hideControllers()
    {
        if (controllerTutorial != null)
        {
            controllerTutorial.onControllerGroupRemovalCleanup();
        }

        for (int i = 0; i < players.Count; i++)
        {
            players[i].destroyController();
        }
    }

    private IEnumerator releaseMemoryThenPrepareGame()
    {
        // Waits for unused assets to unload, forces a collection, then waits one more frame before
        // building the scene.
        yield return Resources.UnloadUnusedAssets();
        System.GC.Collect();

        yield return null; // delay for memory GC and such
        
        prepareGameScene();
    }

    private void prepareGameScene()
    {
        Room.shuffleRoomOrder();

        RoomColoring.setNext();
        Room loadedRoom = getFirstRoomSetup(); 

        // The room is set up and activated before characters are created in it.
        loadedRoom.silentSetup(false);
        loadedRoom.activate();

        resetCharacter(); 

        cameraController.prepareGameStart();

        // From here on startGame can run.
        isInitialized = true;

        // Entering the game state may already have called startGame during loading, which returned
        // early; this starts the game in that case.
        if (TopGameState.Instance.currentState == TopGameState.anyGameState)
        {
            startGame();
        }
    }

    private void startGame()
    {
        if (!isInitialized)
        {
            return;
        }

        // Resets the alert count and pause flag for the new round.
        EnemyAlert.alertingCount = 0;
        gameIsPaused = false;
        showControllers();

        // A new tutorial helper is made for player 0 each time the game starts.
        controllerTutorial = new ControllerTutorial(players[0]);

        if (GameInitialization.isTutorialCompleted)
        {
            controllerTutorial.startGenericAttention();
        }
        else
        {
            controllerTutorial.startIntroductions();
        }

        if (gameStarting != null)
        {
            // RoundStats resets its round counters on this event.
            gameStarting();
        }
    }

    #endregion Private Functions
}
