/*
 * Keeps the object inactive while low quality is on. It applies the current setting in Awake and
 * follows later changes until destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableOnLowQuality : MonoBehaviour
{
    void Awake()
    {
        GameQuality.gameQualityChanged+=onQualityChange;
        onQualityChange( GameQuality.isUsingLowQuality );
    }


    private void onQualityChange( bool lowQuality )
    {
        gameObject.SetActive( !lowQuality );
    }

    void OnDestroy()
    {
        GameQuality.gameQualityChanged -= onQualityChange;        
    }
}
