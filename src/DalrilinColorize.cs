/*
 * Animates the color of a tk2d sprite, tk2d text mesh, SpriteRenderer or TextMesh from one color
 * to another over a duration, following one of four easing curves. Each BeginColorize overload
 * picks one of eight coroutines, chosen by curve type and by whether time is counted in unscaled
 * or scaled seconds. It starts that coroutine on this component and returns the handle so the
 * caller can stop it. Every coroutine writes an eased Lerp of the two colors once per frame, then
 * sets the exact end color. DalrilinCurve turns elapsed time over duration into progress in 0..1.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// DalrilinAnimate.Colorize fetches or adds one instance per GameObject, so all colorize coroutines
/// for that object run on this component and stop with it if the object is deactivated or
/// destroyed. Starting a new run does not stop an earlier one on the same target, so overlapping
/// runs both write color every frame.
/// </summary>
public class DalrilinColorize : MonoBehaviour {
    /// <summary>
    /// The returned handle belongs to this component, so stopping it needs StopCoroutine on this
    /// same instance. StartCoroutine runs the coroutine up to its first yield before returning, so
    /// progress 0, the from color, is applied in the calling frame.
    /// </summary>
    public Coroutine BeginColorize(tk2dBaseSprite target, Color from, Color to, CurveType type, float duration, bool timeindependent) {
        // True selects the coroutines without Time in their name, which advance by
        // Time.unscaledDeltaTime and keep their pace when Time.timeScale is 0 or changed.
        if (timeindependent) {
            switch (type) {
            case CurveType.Linear:
                return StartCoroutine(ColorLinearCoroutine(target, from, to, duration));

            case CurveType.Acceleration:
                return StartCoroutine(ColorAccelerationCoroutine(target, from, to, duration));

            case CurveType.Deceleration:
                return StartCoroutine(ColorDecelerationCoroutine(target, from, to, duration));

            case CurveType.Smooth:
                return StartCoroutine(ColorSmoothCoroutine(target, from, to, duration));
            }
            // A CurveType value outside the four handled cases starts nothing and returns null,
            // leaving the target's color as it was.
            return null;
        }
        // Scaled path: the TimeCoroutine variants add Time.deltaTime, so the color change slows
        // with Time.timeScale and stalls while it is 0.
        switch (type) {
        case CurveType.Linear:
            return StartCoroutine(ColorLinearTimeCoroutine(target, from, to, duration));

        case CurveType.Acceleration:
            return StartCoroutine(ColorAccelerationTimeCoroutine(target, from, to, duration));

        case CurveType.Deceleration:
            return StartCoroutine(ColorDecelerationTimeCoroutine(target, from, to, duration));

        case CurveType.Smooth:
            return StartCoroutine(ColorSmoothTimeCoroutine(target, from, to, duration));
        }
        return null;
    }

    /// <summary>
    /// Same dispatch as the tk2dBaseSprite overload; the target type alone selects the matching
    /// coroutine overloads.
    /// </summary>
    public Coroutine BeginColorize(tk2dTextMesh target, Color from, Color to, CurveType type, float duration, bool timeindependent) {
        if (timeindependent) {
            switch (type) {
            case CurveType.Linear:
                return StartCoroutine(ColorLinearCoroutine(target, from, to, duration));

            case CurveType.Acceleration:
                return StartCoroutine(ColorAccelerationCoroutine(target, from, to, duration));

            case CurveType.Deceleration:
                return StartCoroutine(ColorDecelerationCoroutine(target, from, to, duration));

            case CurveType.Smooth:
                return StartCoroutine(ColorSmoothCoroutine(target, from, to, duration));
            }
            return null;
        }
        switch (type) {
        case CurveType.Linear:
            return StartCoroutine(ColorLinearTimeCoroutine(target, from, to, duration));

        case CurveType.Acceleration:
            return StartCoroutine(ColorAccelerationTimeCoroutine(target, from, to, duration));

        case CurveType.Deceleration:
            return StartCoroutine(ColorDecelerationTimeCoroutine(target, from, to, duration));

        case CurveType.Smooth:
            return StartCoroutine(ColorSmoothTimeCoroutine(target, from, to, duration));
        }
        return null;
    }

    /// <summary>
    /// Same dispatch for a SpriteRenderer, whose color is set directly on the renderer.
    /// </summary>
    public Coroutine BeginColorize(SpriteRenderer target, Color from, Color to, CurveType type, float duration, bool timeindependent) {
        if (timeindependent) {
            switch (type) {
            case CurveType.Linear:
                return StartCoroutine(ColorLinearCoroutine(target, from, to, duration));

            case CurveType.Acceleration:
                return StartCoroutine(ColorAccelerationCoroutine(target, from, to, duration));

            case CurveType.Deceleration:
                return StartCoroutine(ColorDecelerationCoroutine(target, from, to, duration));

            case CurveType.Smooth:
                return StartCoroutine(ColorSmoothCoroutine(target, from, to, duration));
            }
            return null;
        }
        switch (type) {
        case CurveType.Linear:
            return StartCoroutine(ColorLinearTimeCoroutine(target, from, to, duration));

        case CurveType.Acceleration:
            return StartCoroutine(ColorAccelerationTimeCoroutine(target, from, to, duration));

        case CurveType.Deceleration:
            return StartCoroutine(ColorDecelerationTimeCoroutine(target, from, to, duration));

        case CurveType.Smooth:
            return StartCoroutine(ColorSmoothTimeCoroutine(target, from, to, duration));
        }
        return null;
    }

    /// <summary>
    /// Same dispatch for a TextMesh target.
    /// </summary>
    public Coroutine BeginColorize(TextMesh target, Color from, Color to, CurveType type, float duration, bool timeindependent) {
        if (timeindependent) {
            switch (type) {
            case CurveType.Linear:
                return StartCoroutine(ColorLinearCoroutine(target, from, to, duration));

            case CurveType.Acceleration:
                return StartCoroutine(ColorAccelerationCoroutine(target, from, to, duration));

            case CurveType.Deceleration:
                return StartCoroutine(ColorDecelerationCoroutine(target, from, to, duration));

            case CurveType.Smooth:
                return StartCoroutine(ColorSmoothCoroutine(target, from, to, duration));
            }
            return null;
        }
        switch (type) {
        case CurveType.Linear:
            return StartCoroutine(ColorLinearTimeCoroutine(target, from, to, duration));

        case CurveType.Acceleration:
            return StartCoroutine(ColorAccelerationTimeCoroutine(target, from, to, duration));

        case CurveType.Deceleration:
            return StartCoroutine(ColorDecelerationTimeCoroutine(target, from, to, duration));

        case CurveType.Smooth:
            return StartCoroutine(ColorSmoothTimeCoroutine(target, from, to, duration));
        }
        return null;
    }

    /// <summary>
    /// Trace with duration 0.5 and frames of 0.2 unscaled seconds: time 0, 0.2 and 0.4 give
    /// progress 0, 0.4 and 0.8; time then reaches 0.6, the loop ends and the color is set to to. A
    /// duration of 0 or less skips the loop and sets to at once, so DalrilinCurve is never called
    /// with a zero denominator.
    /// </summary>
    IEnumerator ColorLinearCoroutine(tk2dBaseSprite target, Color from, Color to, float duration) {
        float time = 0;
        // Duration is measured in the same seconds as the increment below: real seconds here,
        // scaled seconds in the TimeCoroutine versions.
        while (time < duration) {
            // DalrilinCurve.Linear clamps time over duration to 0..1, so the color changes at a
            // constant rate per second.
            target.color = Color.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            // Yielding before adding time means each sample uses the time reached at the start of
            // that frame, so every in-loop sample is taken with time below duration.
            yield return null;
            // Unscaled frame time, so Time.timeScale has no effect on how long the change takes.
            time += Time.unscaledDeltaTime;
        }
        // The loop exits before progress reaches 1, so this final write makes the end color
        // exactly to, whatever the frame timing.
        target.color = to;
    }

    IEnumerator ColorLinearCoroutine(tk2dTextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            // tk2dTextMesh version of the linear step; the loop and the final write match the
            // sprite version.
            target.color = Color.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorLinearCoroutine(SpriteRenderer target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            // SpriteRenderer version; the color is assigned to the renderer each frame.
            target.color = Color.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorLinearCoroutine(TextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    /// <summary>
    /// Progress grows as the square of the elapsed fraction: at half the duration the color is only
    /// a quarter of the way from from to to, and most of the change happens near the end.
    /// </summary>
    IEnumerator ColorAccelerationCoroutine(tk2dBaseSprite target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorAccelerationCoroutine(tk2dTextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorAccelerationCoroutine(SpriteRenderer target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorAccelerationCoroutine(TextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    /// <summary>
    /// Eased by t(2 - t): at half the duration the color is already three quarters of the way to
    /// to, then the change slows toward the end.
    /// </summary>
    IEnumerator ColorDecelerationCoroutine(tk2dBaseSprite target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorDecelerationCoroutine(tk2dTextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorDecelerationCoroutine(SpriteRenderer target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        // As in every coroutine here, the last eased sample is below 1, and the snap to to follows
        // the loop.
        target.color = to;
    }

    IEnumerator ColorDecelerationCoroutine(TextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    /// <summary>
    /// Smoothstep easing starts and ends slowly: a quarter of the way through the duration gives
    /// progress 0.15625, half gives 0.5, three quarters gives 0.84375.
    /// </summary>
    IEnumerator ColorSmoothCoroutine(tk2dBaseSprite target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorSmoothCoroutine(tk2dTextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorSmoothCoroutine(SpriteRenderer target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorSmoothCoroutine(TextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.unscaledDeltaTime;
        }
        target.color = to;
    }

    /// <summary>
    /// Matches ColorLinearCoroutine except that time advances by Time.deltaTime; with
    /// Time.timeScale 0.5, a duration of 1 takes about 2 real seconds.
    /// </summary>
    IEnumerator ColorLinearTimeCoroutine(tk2dBaseSprite target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            // Scaled frame time; at Time.timeScale 0 this adds nothing, so the loop keeps yielding
            // every frame without progress until the scale rises or the coroutine is stopped.
            time += Time.deltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorLinearTimeCoroutine(tk2dTextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorLinearTimeCoroutine(SpriteRenderer target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorLinearTimeCoroutine(TextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Linear(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    /// <summary>
    /// Scaled-time counterpart of the acceleration coroutines, with the same quarter-way point at
    /// half the duration.
    /// </summary>
    IEnumerator ColorAccelerationTimeCoroutine(tk2dBaseSprite target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorAccelerationTimeCoroutine(tk2dTextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorAccelerationTimeCoroutine(SpriteRenderer target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorAccelerationTimeCoroutine(TextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    /// <summary>
    /// Scaled-time counterpart of the deceleration coroutines.
    /// </summary>
    IEnumerator ColorDecelerationTimeCoroutine(tk2dBaseSprite target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorDecelerationTimeCoroutine(tk2dTextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorDecelerationTimeCoroutine(SpriteRenderer target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorDecelerationTimeCoroutine(TextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    /// <summary>
    /// Scaled-time counterpart of the smooth coroutines; the curve is the same, and only the clock
    /// differs.
    /// </summary>
    IEnumerator ColorSmoothTimeCoroutine(tk2dBaseSprite target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorSmoothTimeCoroutine(tk2dTextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    IEnumerator ColorSmoothTimeCoroutine(SpriteRenderer target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        target.color = to;
    }

    /// <summary>
    /// Last of the scaled-time set; the target is read and written on every frame of the run.
    /// </summary>
    IEnumerator ColorSmoothTimeCoroutine(TextMesh target, Color from, Color to, float duration) {
        float time = 0;
        while (time < duration) {
            target.color = Color.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
            yield return null;
            time += Time.deltaTime;
        }
        // This line runs only once time meets duration. A stopped coroutine never gets here, which
        // leaves the color at its last eased value.
        target.color = to;
    }
}
