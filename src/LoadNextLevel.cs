/*
 * On click, restores the time scale that SetWin set to 0 and starts the transition to the Game
 * scene.
 */
using UnityEngine;

public class LoadNextLevel : MonoBehaviour
{
	public FruitSpawner fruitSpawner;
	
	private tk2dUIItem uiItem;
	
	private void Awake()
	{
		uiItem = gameObject.GetComponent<tk2dUIItem>();
	}
	
	private void Start()
	{
		uiItem.OnClick += UiItem_OnClick;
	}
	
	private void UiItem_OnClick()
	{
		Time.timeScale = 1f;
		Main.Load("Game");
	}

	private void Update()
	{

	}
}
