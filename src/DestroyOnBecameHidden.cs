/*
 * Destroys its GameObject when its renderer goes out of view; a check half a second after each
 * enable also catches objects that were never seen.
 */
using UnityEngine;

public class DestroyOnBecameHidden : MonoBehaviour {
    Renderer m_renderer;

    void Awake()
    {
        m_renderer = GetComponent<Renderer>();
    }

    void OnEnable()
    {
        Invoke("CheckVisibility", 0.5f);
    }

    void CheckVisibility()
    {
        if (gameObject.activeSelf && !m_renderer.isVisible)
        {
            OnBecameInvisible();
        }
    }

    void OnBecameInvisible()
    {
        Object.Destroy(gameObject);
    }

}
