/*
 * Holds one AnimationCurve on a component for ValvorioCurves to look up.
 */
using UnityEngine;

public class ValvorioCurveObject : MonoBehaviour
{
    [SerializeField]
    public AnimationCurve curve;
}
