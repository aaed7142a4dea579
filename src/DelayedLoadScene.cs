/*
 * On Start, begins an asynchronous load of MainScene and yields each frame until the operation
 * reports done. delayedLoad instead waits editorDelay seconds of unscaled time before a blocking
 * load.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class DelayedLoadScene : MonoBehaviour 
{
    const string MAIN_SCENE_NAME = "MainScene";
    float editorDelay = 5f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(asyncLoadCoroutine());
    }

	private System.Collections.IEnumerator delayedLoad()
	{
		float delayRemaining = this.editorDelay;
		
		while (delayRemaining > 0f)
		{
			// Unscaled time keeps the countdown running even when timeScale is zero.
			delayRemaining -= Time.unscaledDeltaTime;
			yield return null;
		}

        SceneManager.LoadScene(MAIN_SCENE_NAME);
    }

    IEnumerator asyncLoadCoroutine()
    {
        AsyncOperation loadOperation = SceneManager.LoadSceneAsync(MAIN_SCENE_NAME);

        while (!loadOperation.isDone)
        {
            yield return loadOperation.isDone;
        }
    }
}
