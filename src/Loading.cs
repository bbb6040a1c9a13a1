/*
 * Fades every sprite and text mesh under this object from transparent up to its current alpha over
 * one second, then waits one more second before the coroutine ends.
 */
using System.Collections;
using UnityEngine;

public class Loading : MonoBehaviour
{
	private IEnumerator Start()
	{
		foreach (tk2dBaseSprite sprite in this.GetComponentsInChildren<tk2dBaseSprite>())
		{
			DalrilinAnimate.Fade(sprite, 0.0f, sprite.color.a, CurveType.Acceleration, 1f, false);
		}

		foreach (tk2dTextMesh text in this.GetComponentsInChildren<tk2dTextMesh>())
		{
			DalrilinAnimate.Fade(text, 0.0f, text.color.a, CurveType.Acceleration, 1f, false);
		}

		yield return new WaitForSeconds(1f);	
	}
}
