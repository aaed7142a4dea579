/*
 * Supplies cubicle variants and monitor colours for one grid of cubicles. Each list hands out its
 * entries in random order without repeats until all have been used, then starts over. An empty
 * list falls back to a shared bag: CubicleLoadingShuffle for cubicles and defaultMonitorShuffle
 * for monitors. Drawing reorders the serialized arrays.
 */
using UnityEngine;

public class ItemGrid : MonoBehaviour
{
    public CubicleLoader.LoadType[] loadTypes;
    public MonitorItem.MonitorType[] monitorTypes;


    /// <summary>
    /// Draws come from indices 0 up to the cursor minus one; entries above the cursor are used up
    /// for this cycle.
    /// </summary>
    int cubicleCursorCurrent;
    int cubicleCursorMax;

    int monitorCursorCurrent;
    int monitorCursorMax;

    public static ShuffleBag<MonitorItem.MonitorType> defaultMonitorShuffle;

    void Awake()
    {
        ResetCubicleCursor();
        ResetMonitorCursor();
    }

    /// <summary>
    /// Built only once; later calls keep the existing bag and its state.
    /// </summary>
    public static void initializeDefaultMonitorShuffle()
    {
        if(defaultMonitorShuffle==null)
        {
            defaultMonitorShuffle = new ShuffleBag<MonitorItem.MonitorType>(20);
            defaultMonitorShuffle.Add(MonitorItem.MonitorType.white, 20);
            defaultMonitorShuffle.Add(MonitorItem.MonitorType.black, 5);
        }
    }


    /// <summary>
    /// Example with [A, B, C]: the cursor is 2, and drawing index 0 gives A and swaps it to the
    /// end, [C, B, A], cursor 1. The next draw can only be index 0, giving C, [B, C, A], cursor 0.
    /// The third call refills the cursor and returns B. Each entry appears once per three calls,
    /// and a one-entry list always returns that entry.
    /// </summary>
    public CubicleLoader.LoadType getNextCubicle()
    {
        if(loadTypes.Length ==0)
        {
            return CubicleLoadingShuffle.getNext();
        }
        if (cubicleCursorCurrent<1)
        {
            ResetCubicleCursor();
            return loadTypes[0];
        }

        int index = Random.Range(0, cubicleCursorCurrent);

        CubicleLoader.LoadType picked = loadTypes[index];
        loadTypes[index] = loadTypes[cubicleCursorCurrent];
        loadTypes[cubicleCursorCurrent] = picked;
        cubicleCursorCurrent--;
        return picked;
    }

    private void ResetCubicleCursor()
    {
        cubicleCursorMax = loadTypes.Length - 1;
        cubicleCursorCurrent = cubicleCursorMax;
    }

    public MonitorItem.MonitorType getNextMonitor()
    {
        if (monitorTypes.Length == 0)
        {
            // Requires initializeDefaultMonitorShuffle to have run.
            return defaultMonitorShuffle.getNext();
        }
        if (monitorCursorCurrent < 1)
        {
            ResetMonitorCursor();
            return monitorTypes[0];
        }
        int index = Random.Range(0, monitorCursorCurrent);
        MonitorItem.MonitorType picked = monitorTypes[index];
        monitorTypes[index] = monitorTypes[monitorCursorCurrent];
        monitorTypes[monitorCursorCurrent] = picked;
        monitorCursorCurrent--;
        return picked;
    }
    private void ResetMonitorCursor()
    {
        monitorCursorMax = monitorTypes.Length - 1;
        monitorCursorCurrent = monitorCursorMax;
    }
}
