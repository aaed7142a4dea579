/*
 * Animates a filled sprite as a loop that fills and then empties, flipping the fill direction at
 * each end.
 */
using UnityEngine;

public class WaitSpinnerUI : MonoBehaviour
{
    private enum FillPhase
    {
        Filling,
        Emptying,
    }

    [SerializeField] private UISprite filledSprite;

    private FillPhase fillPhase;
    private float speed = 1.0f;

    // MonoBehaviour functions -------------------------------------

    private void Awake()
    {
        filledSprite.fillAmount = 0.0f;
        fillPhase = FillPhase.Filling;
        // Filling starts with invert on, and each end of the cycle flips invert, so emptying
        // starts from the other side.
        filledSprite.invert = true;
    }

    private void Update()
    {
        if (fillPhase == FillPhase.Filling)
        {
            // MoveTowards never passes its target, so at speed 1 each half takes one second and a
            // full cycle takes two.
            filledSprite.fillAmount = Mathf.MoveTowards(filledSprite.fillAmount, 1.0f, Time.deltaTime * speed);
            if (filledSprite.fillAmount >= 1.0f)
            {
                filledSprite.fillAmount = 1.0f;
                fillPhase = FillPhase.Emptying;
                filledSprite.invert = false;
            }
        }
        else
        {
            filledSprite.fillAmount = Mathf.MoveTowards(filledSprite.fillAmount, 0.0f, Time.deltaTime * speed);

            if (filledSprite.fillAmount <= 0.0f)
            {
                filledSprite.fillAmount = 0.0f;
                fillPhase = FillPhase.Filling;
                filledSprite.invert = true;
            }
        }
    }
}
