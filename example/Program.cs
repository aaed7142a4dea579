using UnityEngine;

/// <summary>
/// Does what Unity does with the main scene: loads the scene's stand-in (Scene.cs: the scene's objects
/// with their serialized references and the prefabs the boot and a round load), runs 300 frames, prints
/// the log and the state the game stands in.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Debug.Log("Data folder: " + Application.persistentDataPath);
        Scene.Boot();
        Host.RunFrames(300);
        Debug.Log("Ran " + Time.frameCount + " frames, " + Time.time.ToString("0.0") + " s of game time.");
        Debug.Log("State: " + TopGameState.Instance.currentState.id + ", " + ValvorioGame.Instance.currentState.id);
        return 0;
    }
}
