/*
 * Quit dialog toggled by Escape; shown records whether it sits on screen at y = 0 or below it at y
 * = -1800, and each move takes 0.4 s. Yes quits through Main.Load(null), and No hides the dialog.
 */
using UnityEngine;

public class MenuQuitUI : MonoBehaviour
{
	public tk2dUIItem yesButton;
	public tk2dUIItem noButton;
	
	private bool shown;

	private void Start()
	{
		shown = false;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (shown)
			{
				HideQuitMenu();
				shown = false;
			}
			else
			{
				ShowQuitMenu();
				shown = true;
			}
		}
	}

	private void OnEnable()
	{
		yesButton.OnClick += ButtonYesOnClick;
		noButton.OnClick += ButtonNoOnClick;
	}

	private void OnDisable()
	{
		yesButton.OnClick -= ButtonYesOnClick;
		noButton.OnClick -= ButtonNoOnClick;
	}

	private void ButtonYesOnClick()
	{
		Main.Load(null);
	}

	private void ButtonNoOnClick()
	{
		// shown must be cleared on each hide, or the next Escape would hide the dialog again
		// instead of showing it.
		HideQuitMenu();
		shown = false;
	}

	private void HideQuitMenu()
	{
		Vector3 toPos = transform.position;
		toPos.y = -1800;
		DalrilinAnimate.Move(transform, transform.position, toPos, CurveType.Acceleration, 0.4f, true, true);
	}

	private void ShowQuitMenu()
	{
		Vector3 toPos = transform.position;
		toPos.y = 0;
		DalrilinAnimate.Move(transform, transform.position, toPos, CurveType.Acceleration, 0.4f, true, true);
	}
}
