using UnityEngine;
using System.Collections;

public class DalrilinTween : MonoBehaviour
{
    /// <summary>
    /// Starts a scale tween on a Transform's localScale and returns the running coroutine, or null
    /// for a curve type with no case. The tween runs on this behaviour, so disabling or destroying
    /// it stops the tween.
    /// </summary>
    public Coroutine BeginTween(Transform target, Vector3 from, Vector3 to, CurveType type, float duration, bool timeindependent) {
        // When timeindependent is true the unscaled coroutines are used, so the tween keeps
        // running while Time.timeScale is zero.
        if (timeindependent) {
            switch (type) {
                case CurveType.Linear:          return StartCoroutine(TweenLinearCoroutine(target, from, to, duration));
                case CurveType.Acceleration:    return StartCoroutine(TweenAccelerationCoroutine(target, from, to, duration));
                case CurveType.Deceleration:    return StartCoroutine(TweenDecelerationCoroutine(target, from, to, duration));
                case CurveType.Smooth:          return StartCoroutine(TweenSmoothCoroutine(target, from, to, duration));
                default:                        return null;
            }
        } else {
            switch (type) {
                case CurveType.Linear:          return StartCoroutine(TweenLinearTimeCoroutine(target, from, to, duration));
                case CurveType.Acceleration:    return StartCoroutine(TweenAccelerationTimeCoroutine(target, from, to, duration));
                case CurveType.Deceleration:    return StartCoroutine(TweenDecelerationTimeCoroutine(target, from, to, duration));
                case CurveType.Smooth:          return StartCoroutine(TweenSmoothTimeCoroutine(target, from, to, duration));
                default:                        return null;
            }
        }
    }
    
    /// <summary>
    /// Same dispatch as the Transform overload, but it drives the 2D Toolkit sprite scale property.
    /// </summary>
    public Coroutine BeginTween(tk2dBaseSprite target, Vector3 from, Vector3 to, CurveType type, float duration, bool timeindependent) {
        if (timeindependent) {
            switch (type) {
                case CurveType.Linear:          return StartCoroutine(TweenLinearCoroutine(target, from, to, duration));
                case CurveType.Acceleration:    return StartCoroutine(TweenAccelerationCoroutine(target, from, to, duration));
                case CurveType.Deceleration:    return StartCoroutine(TweenDecelerationCoroutine(target, from, to, duration));
                case CurveType.Smooth:          return StartCoroutine(TweenSmoothCoroutine(target, from, to, duration));
                default:                        return null;
            }
        } else {
            switch (type) {
                case CurveType.Linear:          return StartCoroutine(TweenLinearTimeCoroutine(target, from, to, duration));
                case CurveType.Acceleration:    return StartCoroutine(TweenAccelerationTimeCoroutine(target, from, to, duration));
                case CurveType.Deceleration:    return StartCoroutine(TweenDecelerationTimeCoroutine(target, from, to, duration));
                case CurveType.Smooth:          return StartCoroutine(TweenSmoothTimeCoroutine(target, from, to, duration));
                default:                        return null;
            }
        }
    }

    /// <summary>
    /// Same dispatch again for a 2D Toolkit text mesh scale.
    /// </summary>
    public Coroutine BeginTween(tk2dTextMesh target, Vector3 from, Vector3 to, CurveType type, float duration, bool timeindependent) {
        if (timeindependent) {
            switch (type) {
                case CurveType.Linear:          return StartCoroutine(TweenLinearCoroutine(target, from, to, duration));
                case CurveType.Acceleration:    return StartCoroutine(TweenAccelerationCoroutine(target, from, to, duration));
                case CurveType.Deceleration:    return StartCoroutine(TweenDecelerationCoroutine(target, from, to, duration));
                case CurveType.Smooth:          return StartCoroutine(TweenSmoothCoroutine(target, from, to, duration));
                default:                        return null;
            }
        } else {
            switch (type) {
                case CurveType.Linear:          return StartCoroutine(TweenLinearTimeCoroutine(target, from, to, duration));
                case CurveType.Acceleration:    return StartCoroutine(TweenAccelerationTimeCoroutine(target, from, to, duration));
                case CurveType.Deceleration:    return StartCoroutine(TweenDecelerationTimeCoroutine(target, from, to, duration));
                case CurveType.Smooth:          return StartCoroutine(TweenSmoothTimeCoroutine(target, from, to, duration));
                default:                        return null;
            }
        }
    }

    #region Tween Transform

    /// <summary>
    /// Each tween coroutine below follows one pattern: set the interpolated scale, wait a frame,
    /// then advance time. The first frame therefore always shows the curve at time zero.
    /// </summary>
    private IEnumerator TweenLinearCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        // With a duration of zero or less the loop is skipped and the scale jumps straight to the
        // end value.
        while (time < duration) {
            target.localScale = Vector3.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            // Time is added after the yield, so the first step uses the frame the tween started
            // in. Unscaled delta ignores pause and slow motion.
            time += Time.unscaledDeltaTime;
        }
        // Snaps to the exact end value, because the last frame inside the loop stops short of the
        // full curve.
        target.localScale = to;
    }

    private IEnumerator TweenAccelerationCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.localScale = Vector3.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.localScale = to;
    }

    private IEnumerator TweenDecelerationCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.localScale = Vector3.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.localScale = to;
    }

    private IEnumerator TweenSmoothCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.localScale = Vector3.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.localScale = to;
    }

    /// <summary>
    /// The "Time" variants use scaled Time.deltaTime, so they freeze while Time.timeScale is zero
    /// and stretch under slow motion.
    /// </summary>
    private IEnumerator TweenLinearTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.localScale = Vector3.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.localScale = to;
    }

    private IEnumerator TweenAccelerationTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.localScale = Vector3.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.localScale = to;
    }

    private IEnumerator TweenDecelerationTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.localScale = Vector3.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.localScale = to;
    }

    private IEnumerator TweenSmoothTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.localScale = Vector3.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.localScale = to;
    }

    #endregion

    #region Animate [SPRITE]

    /// <summary>
    /// Sprite variants write to the 2D Toolkit scale property instead of localScale. Timing rules
    /// match the Transform versions.
    /// </summary>
    private IEnumerator TweenLinearCoroutine(tk2dBaseSprite target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenAccelerationCoroutine(tk2dBaseSprite target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenDecelerationCoroutine(tk2dBaseSprite target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenSmoothCoroutine(tk2dBaseSprite target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenLinearTimeCoroutine(tk2dBaseSprite target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenAccelerationTimeCoroutine(tk2dBaseSprite target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenDecelerationTimeCoroutine(tk2dBaseSprite target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenSmoothTimeCoroutine(tk2dBaseSprite target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.scale = to;
    }

    #endregion

    #region Animate [TEXTMESH]

    /// <summary>
    /// Text mesh variants use the same timing rules as the sprite variants.
    /// </summary>
    private IEnumerator TweenLinearCoroutine(tk2dTextMesh target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenAccelerationCoroutine(tk2dTextMesh target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenDecelerationCoroutine(tk2dTextMesh target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenSmoothCoroutine(tk2dTextMesh target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenLinearTimeCoroutine(tk2dTextMesh target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenAccelerationTimeCoroutine(tk2dTextMesh target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenDecelerationTimeCoroutine(tk2dTextMesh target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.scale = to;
    }

    private IEnumerator TweenSmoothTimeCoroutine(tk2dTextMesh target, Vector3 from, Vector3 to, float duration) {
        float time = 0;
        while (time < duration) {
            target.scale = Vector3.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.scale = to;
    }
    
    #endregion
}
