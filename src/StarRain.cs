using UnityEngine;

/// <summary>
/// Emits starparticles outside the level when powerup star mode starts.
/// </summary>
public class StarRain : MonoBehaviour {

    static GameObject prefab;

    void Awake () {
        // The prefab is static and shared. Each instance subscribes, so each one spawns a rain per
        // star mode start.
        prefab = (GameObject)Resources.Load("StarRain");
        PowerupStarmode.StarModeStarted += onStarModeStart;
    }

    public void onStarModeStart () {
        Instantiate(prefab);
    }

    void OnDestroy () {
        PowerupStarmode.StarModeStarted -= onStarModeStart;
    }
}
