/*
 * Fades the alpha of tk2dBaseSprite, tk2dTextMesh, SpriteRenderer and TextMesh targets by running
 * a per-frame coroutine on this component. Each BeginFade overload picks one of eight coroutines
 * from two choices: which clock adds up elapsed time (Time.unscaledDeltaTime or Time.deltaTime),
 * and which DalrilinCurve function shapes progress. Every coroutine reads the target's color once
 * and rewrites only its alpha each frame as Mathf.Lerp(from, to, curve(time, duration)). It then
 * writes exactly to and ends. The class has no fields, so nothing is shared between fades; each
 * fade's state lives only inside its own coroutine.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// フェード処理
/// </summary>
public class DalrilinFade : MonoBehaviour {

	/// <summary>
	/// フェード開始
	/// </summary>
	/// <param name="target">フェードの対象</param>
	/// <param name="from">フェード開始時のアルファ値</param>
	/// <param name="to">フェード終了時のアルファ値</param>
	/// <param name="type">フェードするときの補正方法</param>
	/// <param name="duration">フェードの時間</param>
	/// <param name="timeindependent">
	/// タイムスケールの影響を受けるかどうか
	/// true：タイムスケールに影響を受けない
	/// false：タイムスケールに影響を受ける
	/// </param>
	/// <returns>フェードの結果</returns>
	public Coroutine BeginFade(tk2dBaseSprite target, float from, float to, CurveType type, float duration, bool timeindependent) {
		// The two branches differ only in the clock the coroutine uses; each switch maps the curve
		// type to the matching coroutine for this target type. A caller can yield the returned
		// Coroutine to wait until the final alpha is written, or pass it to StopCoroutine on this
		// component to end the fade early.
		if (timeindependent) {
			switch (type) {
				case CurveType.Linear:
					return StartCoroutine(FadeLinearCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(FadeAccelerationCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(FadeDecelerationCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(FadeSmoothCoroutine(target, from, to, duration));
				default:
					// A CurveType value with no case here starts nothing and returns null, so the
					// target's alpha is left untouched; a caller yielding on this result waits
					// only one frame.
					return null;
			}
		} else {
			switch (type) {
				case CurveType.Linear:
					// Scaled-time branch: elapsed time follows Time.timeScale, so these fades slow
					// down, speed up or stop together with the game's time scale.
					return StartCoroutine(FadeLinearTimeCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(FadeAccelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(FadeDecelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(FadeSmoothTimeCoroutine(target, from, to, duration));
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// フェード開始
	/// </summary>
	/// <param name="target">フェードの対象</param>
	/// <param name="from">フェード開始時のアルファ値</param>
	/// <param name="to">フェード終了時のアルファ値</param>
	/// <param name="type">フェードするときの補正方法</param>
	/// <param name="duration">フェードの時間</param>
	/// <param name="timeindependent">
	/// タイムスケールの影響を受けるかどうか
	/// true：タイムスケールに影響を受けない
	/// false：タイムスケールに影響を受ける
	/// </param>
	/// <returns>フェードの結果</returns>
	public Coroutine BeginFade(tk2dTextMesh target, float from, float to, CurveType type, float duration, bool timeindependent) {
		// The dispatch is the same as in the other overloads. C# picks the overload from the
		// static type of target, so each of the four target types needs its own copy of this
		// switch and its own coroutines.
		if (timeindependent) {
			switch (type) {
				case CurveType.Linear:
					return StartCoroutine(FadeLinearCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(FadeAccelerationCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(FadeDecelerationCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(FadeSmoothCoroutine(target, from, to, duration));
				default:
					return null;
			}
		} else {
			switch (type) {
				case CurveType.Linear:
					return StartCoroutine(FadeLinearTimeCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(FadeAccelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(FadeDecelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(FadeSmoothTimeCoroutine(target, from, to, duration));
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// フェード開始
	/// </summary>
	/// <param name="target">フェードの対象</param>
	/// <param name="from">フェード開始時のアルファ値</param>
	/// <param name="to">フェード終了時のアルファ値</param>
	/// <param name="type">フェードするときの補正方法</param>
	/// <param name="duration">フェードの時間</param>
	/// <param name="timeindependent">
	/// タイムスケールの影響を受けるかどうか
	/// true：タイムスケールに影響を受けない
	/// false：タイムスケールに影響を受ける
	/// </param>
	/// <returns>フェードの結果</returns>
	public Coroutine BeginFade(SpriteRenderer target, float from, float to, CurveType type, float duration, bool timeindependent) {
		// This component runs the fade, not the SpriteRenderer. Deactivating or destroying this
		// component's GameObject stops the coroutine partway and leaves whatever alpha was last
		// written.
		if (timeindependent) {
			switch (type) {
				case CurveType.Linear:
					return StartCoroutine(FadeLinearCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(FadeAccelerationCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(FadeDecelerationCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(FadeSmoothCoroutine(target, from, to, duration));
				default:
					return null;
			}
		} else {
			switch (type) {
				case CurveType.Linear:
					return StartCoroutine(FadeLinearTimeCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(FadeAccelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(FadeDecelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(FadeSmoothTimeCoroutine(target, from, to, duration));
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// フェード開始
	/// </summary>
	/// <param name="target">フェードの対象</param>
	/// <param name="from">フェード開始時のアルファ値</param>
	/// <param name="to">フェード終了時のアルファ値</param>
	/// <param name="type">フェードするときの補正方法</param>
	/// <param name="duration">フェードの時間</param>
	/// <param name="timeindependent">
	/// タイムスケールの影響を受けるかどうか
	/// true：タイムスケールに影響を受けない
	/// false：タイムスケールに影響を受ける
	/// </param>
	/// <returns>フェードの結果</returns>
	public Coroutine BeginFade(TextMesh target, float from, float to, CurveType type, float duration, bool timeindependent) {
		// Nothing here cancels an earlier fade on the same TextMesh. If two are running, both
		// write alpha every frame, and the one that resumes later in that frame decides what is
		// shown.
		if (timeindependent) {
			switch (type) {
				case CurveType.Linear:
					return StartCoroutine(FadeLinearCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(FadeAccelerationCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(FadeDecelerationCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(FadeSmoothCoroutine(target, from, to, duration));
				default:
					return null;
			}
		} else {
			switch (type) {
				case CurveType.Linear:
					return StartCoroutine(FadeLinearTimeCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(FadeAccelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(FadeDecelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(FadeSmoothTimeCoroutine(target, from, to, duration));
				default:
					return null;
			}
		}
	}


	//タイムスケールに影響を受けない
	//tk2dBaseSprite
	//リニアでフェードする
	private IEnumerator FadeLinearCoroutine(tk2dBaseSprite target, float from, float to, float duration) {
		// The color is read only once, so red, green and blue keep these starting values for the
		// whole fade, and any change another script makes to them meanwhile is overwritten every
		// frame. The target's starting alpha is not used; from replaces it on the first frame,
		// which can make the alpha jump.
		Color currentColor = target.color;
		float time = 0;
		// If duration is 0 or negative, the loop never runs and the alpha is set to to inside the
		// StartCoroutine call itself, before BeginFade returns.
		while (time < duration) {
			// Mathf.Lerp clamps its third argument to 0..1, so a curve value outside that range
			// cannot push alpha beyond from or to.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			target.color = currentColor;
			yield return null;
			// Time is advanced after the yield, so the first frame always samples the curve at
			// time 0. The loop exits on the first check where the accumulated time has reached
			// duration. The frame rate therefore sets the number of steps shown: a 0.5 second fade
			// at 60 frames per second samples about 30 times.
			time += Time.unscaledDeltaTime;
		}
		// The last sample inside the loop uses a time below duration, so its alpha need not equal
		// to; this write makes the end value exact.
		currentColor.a = to;
		target.color = currentColor;
	}

	//tk2dTextMesh
	//リニアでフェードする
	private IEnumerator FadeLinearCoroutine(tk2dTextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			target.color = currentColor;
			yield return null;
			// Time.unscaledDeltaTime ignores Time.timeScale, so this fade keeps running at real
			// speed while the game is paused with timeScale 0.
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//SpriteRenderer
	//リニアでフェードする
	private IEnumerator FadeLinearCoroutine(SpriteRenderer target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			// Color is a value type, so currentColor is a copy; assigning it back to target.color
			// is what changes the renderer, and changing currentColor.a alone would show nothing.
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//TextMesh
	//リニアでフェードする
	private IEnumerator FadeLinearCoroutine(TextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			target.color = currentColor;
			// A long frame hitch adds one large delta, which can move time past duration in a
			// single step. The loop then ends and the exact end alpha is written, with no
			// intermediate values shown.
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//tk2dBaseSprite
	//加速度的にフェードする
	private IEnumerator FadeAccelerationCoroutine(tk2dBaseSprite target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// Only the factor differs from the linear fade: DalrilinCurve.Acceleration receives
			// the elapsed time and duration, and Lerp clamps whatever it returns.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//tk2dTextMesh
	//加速度的にフェードする
	private IEnumerator FadeAccelerationCoroutine(tk2dTextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// from and to are used as given, with no range check here. Lerp only keeps in-loop
			// values between them, and the final write passes to unchanged to target.color.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//SpriteRenderer
	//加速度的にフェードする
	private IEnumerator FadeAccelerationCoroutine(SpriteRenderer target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// When from equals to, the alpha stays constant. The coroutine still runs for the full
			// duration, and the returned Coroutine finishes only then.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//TextMesh
	//加速度的にフェードする
	private IEnumerator FadeAccelerationCoroutine(TextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// The curve is sampled before the frame's delta is added, so the value shown on any
			// frame lags one delta behind the time actually elapsed.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//tk2dBaseSprite
	//減速度的にフェードする
	private IEnumerator FadeDecelerationCoroutine(tk2dBaseSprite target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// Every deceleration fade, move and rotate in these components calls
			// DalrilinCurve.Deceleration with the same (time, duration) pair, so changing that
			// function changes all of them at once.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//tk2dTextMesh
	//減速度的にフェードする
	private IEnumerator FadeDecelerationCoroutine(tk2dTextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//SpriteRenderer
	//減速度的にフェードする
	private IEnumerator FadeDecelerationCoroutine(SpriteRenderer target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//TextMesh
	//減速度的にフェードする
	private IEnumerator FadeDecelerationCoroutine(TextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// Each pass writes alpha, then waits for the next frame; there is at most one alpha
			// write per frame per running fade.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//tk2dBaseSprite
	//滑らかにフェードする
	private IEnumerator FadeSmoothCoroutine(tk2dBaseSprite target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// The smooth variant follows the same loop with DalrilinCurve.Smooth as the factor;
			// the start alpha from and the end alpha to are still written exactly.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//tk2dTextMesh
	//滑らかにフェードする
	private IEnumerator FadeSmoothCoroutine(tk2dTextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//SpriteRenderer
	//滑らかにフェードする
	private IEnumerator FadeSmoothCoroutine(SpriteRenderer target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// The factor is recomputed from the total elapsed time rather than stepped from the
			// last value, so an uneven frame rate changes how many samples are shown, not where
			// the fade ends.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//TextMesh
	//滑らかにフェードする
	private IEnumerator FadeSmoothCoroutine(TextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}


	//タイムスケールに影響を受ける
	//tk2dBaseSprite
	//リニアでフェードする
	private IEnumerator FadeLinearTimeCoroutine(tk2dBaseSprite target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			target.color = currentColor;
			yield return null;
			// Time.deltaTime is scaled by Time.timeScale. At timeScale 0 it is 0, so time never
			// advances and the loop rewrites the same alpha every frame until the scale rises or
			// the coroutine is stopped.
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//tk2dTextMesh
	//リニアでフェードする
	private IEnumerator FadeLinearTimeCoroutine(tk2dTextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			target.color = currentColor;
			yield return null;
			// Apart from this clock, the scaled coroutines match their unscaled counterparts line
			// for line.
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//SpriteRenderer
	//リニアでフェードする
	private IEnumerator FadeLinearTimeCoroutine(SpriteRenderer target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//TextMesh
	//リニアでフェードする
	private IEnumerator FadeLinearTimeCoroutine(TextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			target.color = currentColor;
			yield return null;
			// In real seconds, the fade lasts about duration divided by timeScale: duration 1 at
			// timeScale 0.5 takes about 2 seconds.
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//tk2dBaseSprite
	//加速度的にフェードする
	private IEnumerator FadeAccelerationTimeCoroutine(tk2dBaseSprite target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//tk2dTextMesh
	//加速度的にフェードする
	private IEnumerator FadeAccelerationTimeCoroutine(tk2dTextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//SpriteRenderer
	//加速度的にフェードする
	private IEnumerator FadeAccelerationTimeCoroutine(SpriteRenderer target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// Time.timeScale is read through Time.deltaTime on each frame, so changing the time
			// scale partway through a fade takes effect on the next frame.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//TextMesh
	//加速度的にフェードする
	private IEnumerator FadeAccelerationTimeCoroutine(TextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//tk2dBaseSprite
	//減速度的にフェードする
	private IEnumerator FadeDecelerationTimeCoroutine(tk2dBaseSprite target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// duration is measured in scaled seconds here, the same units as Time.time.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//tk2dTextMesh
	//減速度的にフェードする
	private IEnumerator FadeDecelerationTimeCoroutine(tk2dTextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//SpriteRenderer
	//減速度的にフェードする
	private IEnumerator FadeDecelerationTimeCoroutine(SpriteRenderer target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//TextMesh
	//減速度的にフェードする
	private IEnumerator FadeDecelerationTimeCoroutine(TextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// A fade stopped partway leaves the last in-loop alpha in place; only a fade that runs
			// to completion reaches this final write.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//tk2dBaseSprite
	//滑らかにフェードする
	private IEnumerator FadeSmoothTimeCoroutine(tk2dBaseSprite target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//tk2dTextMesh
	//滑らかにフェードする
	private IEnumerator FadeSmoothTimeCoroutine(tk2dTextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}

	//SpriteRenderer
	//滑らかにフェードする
	private IEnumerator FadeSmoothTimeCoroutine(SpriteRenderer target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			// Because this fade follows timeScale, a pause screen faded with it would not animate
			// while the game is paused; the unscaled branch of BeginFade covers that case.
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			target.color = currentColor;
			yield return null;
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
 
	//TextMesh
	//滑らかにフェードする
	private IEnumerator FadeSmoothTimeCoroutine(TextMesh target, float from, float to, float duration) {
		Color currentColor = target.color;
		float time = 0;
		while (time < duration) {
			currentColor.a = Mathf.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			target.color = currentColor;
			yield return null;
			// After this frame the exact end alpha is written once and the coroutine ends; a
			// caller yielding on the Coroutine from BeginFade resumes only after that.
			time += Time.deltaTime;
		}
		currentColor.a = to;
		target.color = currentColor;
	}
}
