/*
 * Hides the info panel by moving it to x = 1400 on click, and sets the time scale back to 1 so
 * play resumes.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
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
		InfoText.transform.position = new Vector3(1400,
			0, InfoText.transform.position.z);
		Time.timeScale = 1f;
	}
}
