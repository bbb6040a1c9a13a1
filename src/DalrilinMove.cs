/*
 * Moves a Transform's localPosition between two points over time, using the same scheme as the
 * fades. BeginMove chooses the clock (unscaled or scaled delta time) and the DalrilinCurve
 * function. The chosen coroutine writes Vector3.Lerp(from, to, curve(time, duration)) each frame,
 * then sets exactly to. Positions are local to the parent, so a moving parent still carries the
 * target along.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Transform処理
/// </summary>
public class DalrilinMove : MonoBehaviour {

	/// <summary>
	/// 座標を変更する
	/// </summary>
	/// <param name="target">座標を変更する対象</param>
	/// <param name="from">座標変更前</param>
	/// <param name="to">座標変更後</param>
	/// <param name="type">座標を変更する時の補正方法</param>
	/// <param name="duration">座標を変更するのにかかる時間</param>
	/// <param name="ignoreZ">Z座標を無視するか</param>
	/// <param name="timeindependent">
	/// タイムスケールの影響を受けるかどうか
	/// true：タイムスケールに影響を受けない
	/// false：タイムスケールに影響を受ける
	/// </param>
	/// <returns>変更結果</returns>
	public Coroutine BeginMove(Transform target, Vector3 from, Vector3 to, CurveType type, float duration, bool ignoreZ, bool timeindependent) {

		//Z座標を無視するかどうか
		if (ignoreZ) {
			// With ignoreZ set, both ends take the target's current local z, so only x and y are
			// animated. For example, with local z 5, from (0,0,0) and to (10,0,-3) become (0,0,5)
			// and (10,0,5). from and to are struct copies, so the caller's vectors stay unchanged.
			from.z = target.localPosition.z;
			to.z = target.localPosition.z;
		}

		// A CurveType value with no case here returns null and the target is not moved.
		if (timeindependent) {
			switch (type) {
				case CurveType.Linear:
					return StartCoroutine(MoveLinearCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(MoveAccelerationCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(MoveDecelerationCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(MoveSmoothCoroutine(target, from, to, duration));
				default:
					return null;
			}
		} else {
			switch (type) {
				case CurveType.Linear:
					return StartCoroutine(MoveLinearTimeCoroutine(target, from, to, duration));
				case CurveType.Acceleration:
					return StartCoroutine(MoveAccelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Deceleration:
					return StartCoroutine(MoveDecelerationTimeCoroutine(target, from, to, duration));
				case CurveType.Smooth:
					return StartCoroutine(MoveSmoothTimeCoroutine(target, from, to, duration));
				default:
					return null;
			}
		}
	}


	//タイムスケールに影響を受けない
	//Transform
	//リニアで移動する
	private IEnumerator MoveLinearCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			// Vector3.Lerp clamps the factor to 0..1 and applies it to x, y and z alike, so the
			// object stays on the straight segment between from and to.
			target.localPosition = Vector3.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		// This puts the object exactly on its end point even when the last in-loop sample came
		// before duration; with duration 0 or less it is the only write.
		target.localPosition = to;
	}

	//Transform
	//加速度的に移動する
	private IEnumerator MoveAccelerationCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localPosition = Vector3.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		target.localPosition = to;
	}

	//Transform
	//減速度的に移動する
	private IEnumerator MoveDecelerationCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localPosition = Vector3.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		target.localPosition = to;
	}

	//Transform
	//滑らかに移動する
	private IEnumerator MoveSmoothCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			// Each frame overwrites localPosition completely, so another script moving the same
			// Transform is undone until the move ends.
			target.localPosition = Vector3.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			yield return null;
			time += Time.unscaledDeltaTime;
		}
		target.localPosition = to;
	}

	//タイムスケールに影響を受ける
	//Transform
	//リニアで移動する
	private IEnumerator MoveLinearTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localPosition = Vector3.Lerp(from, to, DalrilinCurve.Linear(time, duration));
			yield return null;
			// Scaled delta time: at timeScale 0 the move freezes in place and continues once the
			// time scale rises.
			time += Time.deltaTime;
		}
		target.localPosition = to;
	}

	//Transform
	//加速度的に移動する
	private IEnumerator MoveAccelerationTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localPosition = Vector3.Lerp(from, to, DalrilinCurve.Acceleration(time, duration));
			yield return null;
			time += Time.deltaTime;
		}
		target.localPosition = to;
	}

	//Transform
	//減速度的に移動する
	private IEnumerator MoveDecelerationTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localPosition = Vector3.Lerp(from, to, DalrilinCurve.Deceleration(time, duration));
			yield return null;
			time += Time.deltaTime;
		}
		target.localPosition = to;
	}

	//Transform
	//滑らかに移動する
	private IEnumerator MoveSmoothTimeCoroutine(Transform target, Vector3 from, Vector3 to, float duration) {
		float time = 0;
		while (time < duration) {
			target.localPosition = Vector3.Lerp(from, to, DalrilinCurve.Smooth(time, duration));
			yield return null;
			time += Time.deltaTime;
		}
		target.localPosition = to;
	}
}
