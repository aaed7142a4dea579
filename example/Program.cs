using System;
using UnityEngine;

/// <summary>
/// Does what Unity does with the main scene: makes one GameObject for each scene-level script that the
/// game looks up and that no script creates (no serialized field is set: the scene is engine content),
/// wakes them, runs 300 frames and prints the log.
/// </summary>
public static class Program
{
    static readonly Type[] sceneScripts =
    {
        typeof(GameInitialization), typeof(TopGameState), typeof(ValvorioGame), typeof(GameModule),
        typeof(EventManager), typeof(AudioManager), typeof(BackStack), typeof(AppSuspension),
    };

    public static int Main()
    {
        Debug.Log("Data folder: " + Application.persistentDataPath);
        Host.LoadScene(() =>
        {
            foreach (Type script in sceneScripts) new GameObject(script.Name).AddComponent(script);
        });
        Host.RunFrames(300);
        Debug.Log("Ran " + Time.frameCount + " frames, " + Time.time.ToString("0.0") + " s of game time.");
        return 0;
    }
}
