/*
 * Maps falloff types to fractions of full value, their enum number over 100, and blends them with
 * a distance ratio.
 */
using UnityEngine;

public enum FallofType
{
    Constant = 100,
    Hard = 75,
    Normal = 50,
    Soft = 25

}

public static class Fallof {

    public static float getFallOffToValue(FallofType _type, float _distance, float _value)
    {
        float fallof = getFallof(_type, _distance);
        return fallof * _value;
    }

    public static float getFallof(FallofType _type, float distance)
    {
        // Ratio 0 gives the fraction and ratio 1 the full value: Soft at 0.5 gives 0.625.
        return Mathf.Lerp(getFallofMultiplier(_type), 1, distance);
    }


    public static float getFallofMultiplier(FallofType _type)
    {
        return (int)_type / 100f;
    }
}
