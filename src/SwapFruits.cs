/*
 * Handles taps on fruits; each fruit carries this component, and the static fields share the
 * selection among all of them. A first tap marks a fruit with the cursor. A second tap on an
 * orthogonal neighbour swaps the two fruits' grid fields, their array slots and their positions.
 * DestroyFruits then clears matches, or calls ReSwap if none were removed. Taps are ignored while
 * allowSwap is false.
 */
using UnityEngine;

public class SwapFruits : MonoBehaviour
{
	public Transform Grid;
	private tk2dUIItem uiItem;
	
	public static Transform SelectedFruit;
	public Transform cursor;
	
	public FruitSpawner fruitSpawner;
	public FruitAnihilator fruitAnihliator;
	
	public static Transform firstSelected;
	public static Transform secondSelected;
	
	public static bool FirstFruitSelected = false;
	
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
		if (!fruitAnihliator.allowSwap) return;
		
		if (!FirstFruitSelected)
		{
			FirstFruitSelected = true;
			SelectedFruit = transform;
			firstSelected = transform;
			cursor.GetComponent<MarkSelectedFruit>().Select(transform.position);
		}
		else
		{
			// Cells are encoded as row × 10 + col, so row 2, col 3 gives 23, with neighbours 22,
			// 24, 13 and 33; with 6 columns, ±1 never wraps into another row. Tapping the same
			// fruit again matches no neighbour and just deselects it.
			int s1 = transform.GetComponent<Fruit>().row * 10 + transform.GetComponent<Fruit>().col;
			int s2 = SelectedFruit.GetComponent<Fruit>().row * 10 + SelectedFruit.GetComponent<Fruit>().col;
			
			if (s1 + 1 == s2 || s1 - 1 == s2 || s1 + 10 == s2 || s1 - 10 == s2)
			{
				// Stays blocked until the swap resolves, so no tap can start another swap during
				// the animation.
				fruitAnihliator.allowSwap = false;
				secondSelected = transform;
				FirstFruitSelected = false;
				Swap();
				SelectedFruit = null;
				cursor.GetComponent<MarkSelectedFruit>().Deselect();
			}
			else
			{
				FirstFruitSelected = false;
				SelectedFruit = null;
				cursor.GetComponent<MarkSelectedFruit>().Deselect();
			}
		}
	}
	
	public void Swap()
	{
		int row1 = SelectedFruit.GetComponent<Fruit>().row;
		int col1 = SelectedFruit.GetComponent<Fruit>().col;
		
		Vector3 pos1 = GridToVectorPosition(row1, col1);
		
		int row2 = transform.GetComponent<Fruit>().row;
		int col2 = transform.GetComponent<Fruit>().col;
		
		Vector3 pos2 = GridToVectorPosition(row2, col2);

		// transform is the second tapped fruit and SelectedFruit is the first. Their grid fields
		// are exchanged before SwapInArray, which writes each fruit into the slot named by its new
		// fields.
		transform.GetComponent<Fruit>().row = SelectedFruit.GetComponent<Fruit>().row;
		transform.GetComponent<Fruit>().col = SelectedFruit.GetComponent<Fruit>().col;
		SelectedFruit.GetComponent<Fruit>().row = row2;
		SelectedFruit.GetComponent<Fruit>().col = col2;
		
		SwapInArray(transform, SelectedFruit);
		
		DalrilinAnimate.Move(transform, pos2, pos1, CurveType.Smooth, 0.5f, true, false);
		DalrilinAnimate.Move(SelectedFruit, pos1, pos2, CurveType.Smooth, 0.5f, true, false);
	
		// The delay equals the 0.5 s move, so matches are checked on the settled board.
		Invoke("DestroyFruits", 0.5f);
	}

	public void SwapInArray(Transform fruit1, Transform fruit2)
	{
		int row = fruit1.GetComponent<Fruit>().row;
		int col = fruit1.GetComponent<Fruit>().col;
		fruitSpawner.fruits[row][col] = fruit1;
		
		row = fruit2.GetComponent<Fruit>().row;
		col = fruit2.GetComponent<Fruit>().col;
		fruitSpawner.fruits[row][col] = fruit2;
	}

	public void DestroyFruits()
	{
		fruitAnihliator.AnihilateFruits();
		if (!fruitAnihliator.removedFruits)
		{
			fruitAnihliator.allowSwap = false;
			ReSwap();
		}
	}
	
	public void ReSwap()
	{
		int row1 = firstSelected.GetComponent<Fruit>().row;
		int col1 = firstSelected.GetComponent<Fruit>().col;
		
		Vector3 pos1 = GridToVectorPosition(row1, col1);
		
		int row2 = secondSelected.GetComponent<Fruit>().row;
		int col2 = secondSelected.GetComponent<Fruit>().col;
		
		Vector3 pos2 = GridToVectorPosition(row2, col2);
		
		firstSelected.GetComponent<Fruit>().row = secondSelected.GetComponent<Fruit>().row;
		firstSelected.GetComponent<Fruit>().col = secondSelected.GetComponent<Fruit>().col;
		secondSelected.GetComponent<Fruit>().row = row1;
		secondSelected.GetComponent<Fruit>().col = col1;
		
		SwapInArray(firstSelected, secondSelected);
		
		DalrilinAnimate.Move(firstSelected, pos1, pos2, CurveType.Smooth, 0.5f, true, false);
		DalrilinAnimate.Move(secondSelected, pos2, pos1, CurveType.Smooth, 0.5f, true, false);

		// Swapping is re-enabled just after the 0.5 s move back has finished.
		Invoke("AllowSwap", 0.55f);
	}
	
	/// <summary>
	/// Finds the Grid child whose name joins row and col, for example "23" for row 2, col 3.
	/// </summary>
	private Vector3 GridToVectorPosition(int row, int col)
	{
		return Grid.FindChild(row.ToString() + col.ToString()).position;
	}
	
	private void AllowSwap()
	{
		fruitAnihliator.allowSwap = true;
	}
}
