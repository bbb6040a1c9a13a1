/*
 * A two-state button that shows the sprite named after one of two textures and raises OnToggle
 * when its state changes. At Start, the state comes from defaultState, replaced by the PlayerPrefs
 * entry and by the DalrilinAudio music, sound or voice flag when those options are set. A click,
 * or a press when activateOnPress is set, flips the state and writes it back to the same enabled
 * stores.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/tk2dUIToggleSpriteItem*")]
public class tk2dUIToggleSpriteItem : tk2dUIBaseItemControl
{
	public tk2dSprite sprite;

    public Texture2D onStateTexture;
    public Texture2D offStateTexture;

    public bool activateOnPress;
    public bool defaultState;
    public bool isDalrilinSound;
    public bool isDalrilinMusic;
    public bool isDalrilinVoice;
    public bool storeInPrefs;

    private bool PrefsValue
    {
        get
        {
            // The key is "DalrilinToggle:" plus prefsStringKey, stored as 1 or 0; a missing key
            // reads as defaultState.
            return PlayerPrefs.GetInt("DalrilinToggle:" + prefsStringKey, (defaultState ? 1 : 0)) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("DalrilinToggle:" + prefsStringKey, value == true ? 1 : 0);
        }
    }

    public string offStateEventName;
	public string onStateEventName;
    public string prefsStringKey;

    [SerializeField]
    private bool isOn;

    public event System.Action<tk2dUIToggleSpriteItem> OnToggle;

    public bool IsOn
    {
        get
        {
            return isOn;
        }
        set
        {
            // Only a real change redraws and raises OnToggle. Unlike ButtonToggle, this setter
            // writes neither PlayerPrefs nor DalrilinAudio.
            if (isOn != value)
            {
                isOn = value;
                SetState(isOn);
                if (OnToggle != null)
                	OnToggle(this);
            }
        }
    }

    void Start()
    {
        // Each enabled source overwrites the last, so with both storeInPrefs and isDalrilinSound
        // set, the sound flag decides.
        if(storeInPrefs)
            defaultState = PrefsValue;
        if(isDalrilinMusic)
            defaultState = DalrilinAudio.Music;
        if(isDalrilinSound)
            defaultState = DalrilinAudio.Sound;
        if(isDalrilinVoice)
            defaultState = DalrilinAudio.Voice;

        isOn = defaultState;
        SetState(isOn);
    }

    void OnEnable() {
		// uiItem comes from the base control; without it no events are hooked up.
		if (uiItem)
		{
			uiItem.OnClick += ButtonClick;
			uiItem.OnDown += ButtonDown;
		}
	}

	void OnDisable() {
		if (uiItem)
		{
			uiItem.OnClick -= ButtonClick;
			uiItem.OnDown -= ButtonDown;
		}
	}

    private void ButtonClick()
    {
        if (!activateOnPress)
            ButtonToggle();
    }

    private void ButtonDown()
    {
        if (activateOnPress)
            ButtonToggle();
    }

    private void ButtonToggle()
	{
        isOn = !isOn;
        SetState(isOn);

        if (storeInPrefs)
            PrefsValue = isOn;
        if (isDalrilinMusic)
            DalrilinAudio.Music = isOn;
        if (isDalrilinSound)
            DalrilinAudio.Sound = isOn;
        if (isDalrilinVoice)
            DalrilinAudio.Voice = isOn;

        if (OnToggle != null)
        	OnToggle(this);
	}

	private void SetState(bool targetState)
	{
        if (targetState)
        {
            // SetSprite is given the texture's name, so each state sprite is looked up in the
            // sprite's collection by that name.
            sprite.SetSprite(onStateTexture.name);
        }
        else
        {
            sprite.SetSprite(offStateTexture.name);
        }
	}
}
