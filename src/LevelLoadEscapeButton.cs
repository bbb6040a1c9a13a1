/*
 * Pressing Escape starts the transition back to the Menu scene.
 */
using UnityEngine;

public class LevelLoadEscapeButton : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Main.Load("Menu");
		}
	}
}
