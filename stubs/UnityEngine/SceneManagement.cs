// Stand-in for UnityEngine.SceneManagement (the Unity engine is not rebuilt): scenes are engine content that
// is not here, so loading one only records its name and logs it.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return SceneManager.activeSceneName; } }
    }

    public static class SceneManager
    {
        internal static string activeSceneName = "";

        public static void LoadScene(string sceneName)
        {
            activeSceneName = sceneName;
            Debug.Log("SceneManager.LoadScene " + sceneName + " (scenes are engine content, not loaded here)");
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Stand-in for Unity's audio mixer asset (only its namespace is imported by the game).</summary>
    public class AudioMixer : Object { }
}

namespace UnityEngine.UI
{
    /// <summary>Stand-in for Unity UI's base graphic (only its namespace is imported by the game).</summary>
    public class Graphic : MonoBehaviour { }
}

namespace UnityEngine.Experimental.Director
{
    /// <summary>Stand-in for the animator controller playable handed to StateMachineBehaviour messages.</summary>
    public class AnimatorControllerPlayable { }
}
