/*
 * Makes the object pulse by looping a scale tween toward 1.5 times unit scale. On destruction it
 * removes a UITweener found on the object and restores the scale saved in Start.
 */
using UnityEngine;

public class AttentionBouncer : MonoBehaviour
{
    private Vector3 originalScale;
    private TweenScale scaleTween;

    private void Start()
    {
        originalScale = this.transform.localScale;
        scaleTween = TweenScale.Begin(gameObject, 1.5f, Vector3.one * 1.5f);
        scaleTween.style = UITweener.Style.Loop;
        scaleTween.animationCurve = ValvorioCurves.getCurve(ValvorioCurves.ValvorioCurve.controllerAttenttion);
    }

    private void OnDestroy()
    {
        UITweener tween = gameObject.GetComponent<UITweener>();
        if(tween != null)
        {
            GameObject.Destroy(tween);
        }
        transform.localScale = originalScale;
    }
}
