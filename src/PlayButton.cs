/*
 * Starts a transition to Game, sets LevelEnd.levelMod to mod, then starts a second transition to
 * the scene named mod.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour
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
		Main.Load("Game");
		LevelEnd.levelMod = mod;
		Main.Load(mod);
	}
}
