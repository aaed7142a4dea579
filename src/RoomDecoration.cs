/*
 * Shown on Decorate, except in low quality, and hidden on Clear.
 */
using UnityEngine;

public class RoomDecoration : MonoBehaviour
{
    public virtual void Decorate()
    {
        if (!GameQuality.isUsingLowQuality)
            gameObject.SetActive(true);
    }

    public virtual void Clear()
    {
        gameObject.SetActive(false);
    }
}
