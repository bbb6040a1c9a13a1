/*
 * Records mod in LevelEnd.levelMod before loading the scene of that name, so that scene's LevelEnd
 * uses this mode's saved progress.
 */
using UnityEngine;

public class PlayMod : MonoBehaviour
{
	private tk2dUIItem uiItem;
	public string mod;

	private void Awake()
	{
		uiItem = GetComponent<tk2dUIItem>();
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
		LevelEnd.levelMod = mod;
		Main.Load(mod);
	}
}
