/*
 * Rotates a Transform by interpolating its local Euler angles between two vectors over time,
 * choosing the clock and curve the same way the move and fade components do. Angles are lerped
 * component by component and written to localEulerAngles, not interpolated as quaternions, so the
 * path follows the numbers given. From (0,0,350) to (0,0,10) turns 340 degrees backwards, and from
 * (0,0,0) to (0,0,720) spins two full turns.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 回転処理
/// </summary>
public class DalrilinRotate : MonoBehaviour {

	public Coroutine BeginRotate(Transform target, Vector3 from, Vector3 to, CurveType type, float duration, bool timeindependent) {
		// Unlike BeginMove, there is no option to leave an axis alone, so all three angles are
		// written every frame. A CurveType value with no case here returns null and leaves the
		// rotation as it is.
		if (timeindependent) {
			switch (type) {
				case CurveType.Linear:
					return StartCoroutine(RotateLinearCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(RotateAccelerationCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(RotateDecelerationCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(RotateSmoothCoroutine(target, from, to, duration));
				default:
					return null;
			}
		} else {
			switch (type) {
				case CurveType.Linear:
					return StartCoroutine(RotateLinearTimeCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(RotateAccelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(RotateDecelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(RotateSmoothTimeCoroutine(target, from, to, duration));
				default:
					return null;
			}
		}
	}


	//タイムスケールに影響を受けない
	//リニアで回転する
	private IEnumerator RotateLinearCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			// The starting rotation is never read from the target; from is written on the first
			// frame, so the target can snap to it. Values read back from localEulerAngles later
			// may differ from those written, because Unity stores rotation as a quaternion.
			target.localEulerAngles = Vector3.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		// This write sets exactly to, so the end angle matches even when the last sampled time
		// fell short of duration.
		target.localEulerAngles = to;
	}

	//加速度的に回転する
	private IEnumerator RotateAccelerationCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localEulerAngles = Vector3.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		target.localEulerAngles = to;
	}

	//減速度的に回転する
	private IEnumerator RotateDecelerationCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localEulerAngles = Vector3.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		target.localEulerAngles = to;
	}

	//滑らかに回転する
	private IEnumerator RotateSmoothCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localEulerAngles = Vector3.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		target.localEulerAngles = to;
	}


	//タイムスケールに影響を受ける
	//リニアで回転する
	private IEnumerator RotateLinearTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localEulerAngles = Vector3.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			yield return null;
			// Time.deltaTime follows Time.timeScale, so at timeScale 0 the rotation holds its
			// current angles until time resumes or the coroutine is stopped.
			time += Time.deltaTime;
		}
		target.localEulerAngles = to;
	}

	//加速度的に回転する
	private IEnumerator RotateAccelerationTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localEulerAngles = Vector3.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			yield return null;
			time += Time.deltaTime;
		}
		target.localEulerAngles = to;
	}

	//減速度的に回転する
	private IEnumerator RotateDecelerationTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localEulerAngles = Vector3.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			yield return null;
			time += Time.deltaTime;
		}
		target.localEulerAngles = to;
	}

	//滑らかに回転する
	private IEnumerator RotateSmoothTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localEulerAngles = Vector3.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			yield return null;
			time += Time.deltaTime;
		}
		target.localEulerAngles = to;
	}
}
