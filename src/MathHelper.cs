/*
 * Smoothstep curve 3t² − 2t³: an input of 0 gives 0, 0.5 gives 0.5, and 1 gives 1.
 */
using UnityEngine;

public static class MathHelper
{
    public static float HermiteValue(float value)
    {
        return ((value) * (value) * (3f - 2f * (value)));
    }
}
