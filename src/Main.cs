/*
 * Persistent singleton that runs scene changes. Load fades a full-screen overlay in, loads the
 * named scene, then fades the overlay out and hides it. A null scene name quits the application
 * instead. reset is a static flag that LevelEnd sets on a win.
 */
using System.Collections;
using UnityEngine;

public class Main : SingletonBehaviour<Main>
{
	public static GameObject overlay;
	
	public static bool reset = false;

	private void Awake()
	{
		overlay = GameObject.Find("/Dalrilin/Overlay");

		DontDestroyOnLoad(gameObject);
		Load("Menu");
	}

	private void Start()
	{
		DalrilinAudio.Sound = true;
		DalrilinAudio.SoundVolume = 1f;
	}

	public static void Load(string name)
	{
		Instance.StartCoroutine(CoroutineTransition(name));
	}

	public static IEnumerator CoroutineTransition(string scene)
	{
		overlay.SetActive(true);
		yield return DalrilinAnimate.Fade(overlay.GetComponent<tk2dSprite>(),
			overlay.GetComponent<tk2dSprite>().color.a, 1f,
			CurveType.Acceleration, 0.5f, false);
		
		// Null is the quit request sent by the escape key and the quit menu; the overlay stays
		// opaque.
		if (scene == null)
		{
			Application.Quit();
			yield break;
		}

		Application.LoadLevel(scene);

		yield return DalrilinAnimate.Fade(overlay.GetComponent<tk2dSprite>(),
			overlay.GetComponent<tk2dSprite>().color.a, 0f,
			CurveType.Acceleration, 0.5f, false);
		overlay.SetActive(false);
	}
}
