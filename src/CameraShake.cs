/*
 * Shakes this object's position and rotation for half a second through iTween, reached statically
 * through the instance that most recently ran Awake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
    private static CameraShake instance;

    void Awake()
    {
        instance = this;
    }


    void OnDestroy()
    {
        // Stops any running tweens before the static reference is cleared.
        iTween.Stop(gameObject);
        instance = null;
    }  

    public void shake()
    {
        iTween.ShakePosition(gameObject, Vector3.one, 0.5f);
        iTween.ShakeRotation(gameObject, Vector3.one, 0.5f);
    }

    public static void shakeCamera() {
        if(instance!=null) {
            instance.shake();
        }
    }

}
