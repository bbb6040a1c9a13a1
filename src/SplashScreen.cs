/*
 * Waits one second after the scene starts, then begins loading build index 1 asynchronously.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour
{
	void Start ()
	{
		StartCoroutine(LoadNextLevel());
	}

	IEnumerator LoadNextLevel ()
	{
		yield return new WaitForSeconds(1);

		Application.LoadLevelAsync(1);
	}
}
