/*
 * Moves and rotates this object to a set local pose during frenzy, and restores the pose it had in
 * Awake when frenzy ends.
 */
using UnityEngine;

public class SwitchPositionOnFrenzy : OnFrenzyEnterBaseListener
{
    [SerializeField]
    Vector3 flippedLocalEulers;

    [SerializeField]
    Vector3 flippedLocalPosition;
    Vector3 originalEulers;
    Vector3 originalPosition;

    protected override void Awake()
    {
        // Captured in Awake, before the base OnEnable can apply the frenzy pose.
        originalEulers = transform.localEulerAngles;
        originalPosition = transform.localPosition;
        base.Awake(); 
    }

    protected override void onFrenzyEnter()
    {
        transform.localEulerAngles = flippedLocalEulers;
        transform.localPosition = flippedLocalPosition;
    }

    protected override void onFrenzyExit()
    {
        transform.localEulerAngles = originalEulers;
        transform.localPosition = originalPosition;

    }
}
