/*
 * Replaces a text mesh's English text with its Localization entry each time the object is enabled,
 * if the saved "language" setting is 1.
 */
using UnityEngine;

public class ChangeTextLanguage : MonoBehaviour
{
	private string EnglishName;
	private void Awake()
	{
		// Cached once, so the English string stays the lookup key even after the text has been
		// replaced.
		EnglishName = transform.GetComponent<tk2dTextMesh>().text;
	}
	
	private void OnEnable()
	{
		if (PlayerPrefs.GetInt("language") == 1)
		{
			if (Localization.languages.ContainsKey(EnglishName))
			{
				transform.GetComponent<tk2dTextMesh>().text = Localization.languages[EnglishName];
			}
			else
			{
				Debug.LogError("Key not found: " + EnglishName);
			}
		}
	}
}
