/*
 * Looks up animation curves by enum, loading this component through ResourcesHelper from
 * pathToCurveData on first use. Each enum value's integer is the index into curveData, so the
 * array order must match the enum.
 */
using UnityEngine;

public class ValvorioCurves : MonoBehaviour
{
    public enum ValvorioCurve
    {
        slamIn = 0,
        letterBounce = 1,
        punchCurve = 2,
        controllerAttenttion = 3,
        powerupTween = 4,
        EarnCoinVarianceDistribution = 5

    }

    private const string pathToCurveData = "ValvorioCurveResources";
    private static ValvorioCurves instance;
    [SerializeField]
    private ValvorioCurveObject[] curveData;

    public static AnimationCurve getCurve(ValvorioCurve _curve)
    {
        loadInstance();
        int index = (int)_curve;
        return instance.curveData[index].curve;
    }

    public static void loadInstance()
    {
        if (instance == null)
        {
            instance = ResourcesHelper.Load<ValvorioCurves>(pathToCurveData);
        }
    }

    void OnDestroy()
    {
        instance = null;
    }
}
