/*
 * Flips the saved "language" setting between 0 and 1 on click, then reloads the Menu scene so
 * ChangeTextLanguage applies the new setting.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour
{
	private tk2dUIItem uiItem;

	private void Awake()
	{
		uiItem = GetComponent<tk2dUIItem>();
		
		if (PlayerPrefs.GetInt("language") == 1)
		{
			// A stored value of 1 shows the toggle as off, so the toggle matches the saved
			// language when the scene loads.
			transform.GetComponent<tk2dUIToggleButton>().IsOn = false;
		}
	}

	private void OnEnable()
	{
		uiItem.OnClick += uiItem_OnClick;
	}

	private void OnDisable()
	{
		uiItem.OnClick -= uiItem_OnClick;
	}

	private void uiItem_OnClick()
	{
		if (PlayerPrefs.GetInt("language") == 0)
		{
			PlayerPrefs.SetInt("language",1);
		}
		else
		{
			PlayerPrefs.SetInt("language",0);			
		}
		Main.Load("Menu");
	}
}
