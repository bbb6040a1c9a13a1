/*
 * Four curve kinds, numbered 0 to 3 in the order listed.
 */
using UnityEngine;

public enum CurveType
{
    Linear,
    Acceleration,
    Deceleration,
    Smooth
}
