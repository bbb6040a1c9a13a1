/*
 * Pressing Escape calls Main.Load(null), which fades out and quits.
 */
using UnityEngine;

public class MenuEscapeButton : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Main.Load(null);
		}
	}
}
