/*
 * Asks the current Unity Android activity for its files directory through JNI and returns its
 * canonical path, disposing each Java wrapper through its using block.
 */
using UnityEngine;

public class AndroidInternalPath : MonoBehaviour
{
    public static string getInternalPath()
    {
        using (AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaObject filesDir = currentActivity.Call<AndroidJavaObject>("getFilesDir"))
        {
            return filesDir.Call<string>("getCanonicalPath");
        }
    }
}
