/// <summary>
/// Holds the global weighted bag from which cubicle variants are drawn when an ItemGrid has no
/// types of its own. Initialize builds the bag and subscribes to the door-break and game-exit
/// events; clear unsubscribes and drops the bag.
/// </summary>
public static class CubicleLoadingShuffle
{
    public static ShuffleBag<CubicleLoader.LoadType> defaultCubicleShuffle;


    static void initializeDefaultShuffle()
    {
        defaultCubicleShuffle = null;
        defaultCubicleShuffle = new ShuffleBag<CubicleLoader.LoadType>(20);
        // The second argument is each type's amount: 25 for defaultLayout against 16 summed over
        // the other six types.
        defaultCubicleShuffle.Add(CubicleLoader.LoadType.defaultLayout, 25);
        defaultCubicleShuffle.Add(CubicleLoader.LoadType.printer, 1);
        defaultCubicleShuffle.Add(CubicleLoader.LoadType.empty, 1);
        defaultCubicleShuffle.Add(CubicleLoader.LoadType.enemy, 2);
        defaultCubicleShuffle.Add(CubicleLoader.LoadType.cooler, 2);
        defaultCubicleShuffle.Add(CubicleLoader.LoadType.cabinet, 5);
        defaultCubicleShuffle.Add(CubicleLoader.LoadType.flipBoard, 5);
    }


    public static void Initialize()
    {
        initializeDefaultShuffle();
        NextRoomDoor.doorBroken += OnRoomEnter;
        GameModule.exitGame += OnGameEnd;
    }

    static void OnGameEnd()
    {
        initializeDefaultShuffle();
    }

    /// <summary>
    /// When the last room number is a multiple of ten below 60 (for example 30, but not 35 or 60),
    /// one more enemy entry goes into the bag and the bag is reshuffled. OnGameEnd rebuilds the
    /// bag, dropping these additions.
    /// </summary>
    static void OnRoomEnter(NextRoomDoor _door)
    {
        if(Room.lastRoomNumber<60 && Room.lastRoomNumber%10==0)
        {
            defaultCubicleShuffle.Add(CubicleLoader.LoadType.enemy, 1);
            defaultCubicleShuffle.shuffleAll();
        }
    }

    public static CubicleLoader.LoadType getNext()
    {
        return defaultCubicleShuffle.getNext();
    }

    public static void clear()
    {
        NextRoomDoor.doorBroken -= OnRoomEnter;
        GameModule.exitGame -= OnGameEnd;
        defaultCubicleShuffle = null;
    }

}
