/*
 * Each frame, turns the transform by an angle read from curve, whose input repeats from 0 to 1
 * every rotationDuration seconds.
 */
using UnityEngine;

public class RotateThisLocalByCurve : MonoBehaviour
{
	[SerializeField] Transform cachedTransform;
	[SerializeField] AnimationCurve curve;
    private float curveValue;
    
    [SerializeField] float rotationDuration = 5f;

    /// <summary>
    /// Rotate by curve
    /// </summary>
    public void Update () {
    	
        // For example, a duration of 5 and a Time.time of 7 give an input of 0.4.
        curveValue = curve.Evaluate((Time.time % rotationDuration) / rotationDuration);
        cachedTransform.localRotation = Quaternion.AngleAxis(curveValue, cachedTransform.up) * cachedTransform.localRotation;
    }
}
