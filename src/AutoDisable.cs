/*
 * Each time the object is enabled, it deactivates itself again 0.1 seconds later.
 */
using UnityEngine;

public class AutoDisable : MonoBehaviour {

    void OnEnable()
    {
        Invoke("disable", 0.1f);
    }

    void disable()
    {
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        CancelInvoke();
    }
}
