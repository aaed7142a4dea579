/*
 * Destroys its GameObject time seconds after Awake; OnDestroy cancels the pending Invoke if it is
 * destroyed earlier.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    [SerializeField] private float time;

    private void Awake()
    {
        Invoke("destroy", time);
    }

    private void destroy()
    {
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        CancelInvoke();
    }
}
