using UnityEngine;

public class AndroidInternalPath : MonoBehaviour
{
    public static string getInternalPath()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        return currentActivity.Call<AndroidJavaObject>("getFilesDir").Call<string>("getCanonicalPath");
    }
}
