/*
 * Opens the info panel on click: the panel moves to the origin, and each direct child sprite and
 * text mesh fades in from transparent over half a second.
 */
using UnityEngine;

public class InfoButton : MonoBehaviour
{
	private tk2dUIItem uiItem;

	public Transform InfoText;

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
		LoadInfo();
	}
	
	/// <summary>
	/// Can also be called directly; BackButton undoes the move by sending the same panel to x =
	/// 1400.
	/// </summary>
	public void LoadInfo()
	{
		//First, move the complete panel that contains every sprite from it.
		InfoText.position = new Vector3(0,0,InfoText.position.z);
		
		//Next fade every sprite in.
		for (int i = 0; i < InfoText.childCount; i ++)
		{
			Transform child = InfoText.GetChild(i);
			// A child named "Background" fades only to 0.7 alpha, so the scene stays partly
			// visible behind it; every other sprite reaches full alpha.
			if (child.GetComponent<tk2dSprite>() != null && child.name != "Background")
			{
				DalrilinAnimate.Fade(child.GetComponent<tk2dSprite>(),0f,1f,CurveType.Smooth,0.5f,true);
			}
			
			if (child.GetComponent<tk2dSprite>() != null && child.name == "Background")
			{
				DalrilinAnimate.Fade(child.GetComponent<tk2dSprite>(),0f,0.7f,CurveType.Smooth,0.5f,true);
			}
		}
		
		//Next, fade every Textmesh in too
		for (int i = 0; i < InfoText.childCount; i ++)
		{
			Transform child = InfoText.GetChild(i);
			if (child.GetComponent<tk2dTextMesh>() != null)
			{
				DalrilinAnimate.Fade(child.GetComponent<tk2dTextMesh>(),0f,1f,CurveType.Smooth,0.5f,true);
			}
		}
	}
}
