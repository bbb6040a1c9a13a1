/*
 * Easing curves: each divides elapsed time by duration, clamps the result to 0..1 and then shapes
 * it, so at half time Linear gives 0.5, Acceleration 0.25, Deceleration 0.75 and Smooth 0.5.
 */
using UnityEngine;

public static class DalrilinCurve {    
    public static float Linear(float numerator, float denominator) {
        return Mathf.Clamp01(numerator / denominator);
    }

    public static float Acceleration(float numerator, float denominator) {
        float result = Mathf.Clamp01(numerator / denominator);
        result *= result;
        return result;
    }

    public static float Deceleration(float numerator, float denominator) {
        float result = Mathf.Clamp01(numerator / denominator);
        // t(2 - t) equals 1 - (1 - t)², the mirror of Acceleration.
        result *= 2 - result;
        return result;
    }

    public static float Smooth(float numerator, float denominator) {
        float result = Mathf.Clamp01(numerator / denominator);
        result = result * result * (3f - 2f * result);
        return result;
    }
}
