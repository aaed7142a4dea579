/*
 * Folds current into 0..max and back; current 7 with max 5 gives 3.
 */
using UnityEngine;

public class ValvorioMath {

    public static int pingPong(int current, int max)
    {
        int result = current % (max * 2);
        if (result > max) result = (max * 2) - result;
        return result;
    }
}
