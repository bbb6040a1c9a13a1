using UnityEngine;

public class SoundButton : MonoBehaviour
{
	private tk2dUIItem uiItem;
	private tk2dUIToggleButton toggle;

	private void Awake()
	{
		uiItem = GetComponent<tk2dUIItem>();
		toggle = GetComponent<tk2dUIToggleButton>();
	}

	private void Start()
	{
		// We check for the playerpref in here to see if we need to turn the sound off...
		if (PlayerPrefs.GetInt("soundDisabled") == 0)
		{
			// Sound ON
			toggle.IsOn = true;
		}
		else
		{
			//Sound OFF
			toggle.IsOn = false;
		}
		DalrilinAudio.Music = toggle.IsOn;
		DalrilinAudio.Sound = toggle.IsOn;
	}

	private void OnEnable()
	{
		uiItem.OnClick += uiItem_OnClick;
	}

	private void OnDisable()
	{
		uiItem.OnClick -= uiItem_OnClick;
	}

	/// <summary>
	/// The toggle state is read here, which assumes the toggle has already flipped before this
	/// handler runs.
	/// </summary>
	private void uiItem_OnClick()
	{
		DalrilinAudio.Music = toggle.IsOn;
		DalrilinAudio.Sound = toggle.IsOn;
		if (toggle.IsOn)
		{
			PlayerPrefs.SetInt("soundDisabled", 0);
		}
		else
		{
			PlayerPrefs.SetInt("soundDisabled", 1);
		}
	}
}
