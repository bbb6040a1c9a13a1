/*
 * Detects when the 8-row by 6-column board in fruitSpawner.fruits has no obvious move, and
 * rebuilds it. CheckForScramble scans every row and column for two adjacent fruits of the same
 * type. CheckRow or CheckCol then looks for a third fruit that a single swap could bring into
 * line. If no pair has such a partner, Scramble destroys every fruit and asks the spawner to
 * refill the board.
 */
using UnityEngine;

public class ScrambleFruits : MonoBehaviour
{
	public FruitSpawner fruitSpawner;
	public Transform hintCursor;
	
	private bool moveInRows, moveInCols;
	
	private void Start()
	{
		moveInRows = true;
		moveInCols = true;
	}
	
	public void CheckForScramble()
	{
		moveInRows = false;
		moveInCols = false;
		
		int row, col;
		string type;
		
		for (row = 0; row < 8; row ++)
		{
			type = fruitSpawner.fruits[row][0].GetComponent<Fruit>().type;
			
			for (col = 1; col < 6; col ++)
			{
				// type holds the previous cell's type, so a match here means cells col - 1 and col
				// form a pair.
				if (fruitSpawner.fruits[row][col].GetComponent<Fruit>().type == type)
				{
					if (CheckRow(row,col,type))
						moveInRows = true;
				}
				
				type = fruitSpawner.fruits[row][col].GetComponent<Fruit>().type;
			}
		}
		
		for (col = 0; col < 6; col++)
		{
			type = fruitSpawner.fruits[0][col].GetComponent<Fruit>().type;
			
			for (row = 1; row < 8; row++)
			{
				if (fruitSpawner.fruits[row][col].GetComponent<Fruit>().type == type)
				{
					if (CheckCol(row,col,type))
						moveInCols = true;
				}
				
				type = fruitSpawner.fruits[row][col].GetComponent<Fruit>().type;
			}
		}
		
		// Scrambles only when neither the row scan nor the column scan found a move.
		if (!moveInRows && !moveInCols)Scramble();	
	}
	
	/// <summary>
	/// The same test as CheckRow, turned sideways, for a pair at rows row - 1 and row.
	/// </summary>
	private bool CheckCol(int row, int col, string type)
	{
		bool check = false;
		
		if (row + 1 < 8)
		{
			if (row + 2 < 8 && fruitSpawner.fruits[row+2][col].GetComponent<Fruit>().type == type)
				check = true;
			if (col + 1 < 6 && fruitSpawner.fruits[row+1][col+1].GetComponent<Fruit>().type == type)
				check = true;
			if (col - 1 >= 0 && fruitSpawner.fruits[row+1][col-1].GetComponent<Fruit>().type == type)
				check = true;
		}
		if (row - 2 >= 0)
		{
			if (row - 3 >= 0 && fruitSpawner.fruits[row-3][col].GetComponent<Fruit>().type == type)
				check = true;
			if (col + 1 < 6 && fruitSpawner.fruits[row-2][col+1].GetComponent<Fruit>().type == type)	
				check = true;
			if (col - 1 >= 0 && fruitSpawner.fruits[row-2][col-1].GetComponent<Fruit>().type == type)	
				check = true;
		}
		return check;
	}

	/// <summary>
	/// For a pair at col - 1 and col, checks the cells that could complete three: col + 2, the
	/// cells above and below col + 1, col - 3, and the cells above and below col - 2. Example: a
	/// pair at columns 1 and 2 of row 3 checks [3][4], [4][3], [2][3], [4][0] and [2][0]; col - 3
	/// is off the board.
	/// </summary>
	private bool CheckRow(int row, int col, string type)
	{
		bool check = false;
		
		if (col + 1 < 6)
		{
			if (col + 2 < 6 && fruitSpawner.fruits[row][col+2].GetComponent<Fruit>().type == type)
				check = true;
			if (row + 1 < 8 && fruitSpawner.fruits[row+1][col+1].GetComponent<Fruit>().type == type)
				check = true;
			if (row - 1 >= 0 && fruitSpawner.fruits[row-1][col+1].GetComponent<Fruit>().type == type)
				check = true;
		}
		if (col - 2 >= 0)
		{
			if (col - 3 >= 0 && fruitSpawner.fruits[row][col-3].GetComponent<Fruit>().type == type)
				check = true;
			if (row + 1 < 8 && fruitSpawner.fruits[row+1][col-2].GetComponent<Fruit>().type == type)	
				check = true;
			if (row - 1 >= 0 && fruitSpawner.fruits[row-1][col-2].GetComponent<Fruit>().type == type)	
				check = true;
		}
		return check;
	}

	private void Scramble()
	{
	Debug.Log("Scramble called...");
		for (int i = 0; i < fruitSpawner.fruits.Length; i++)
			for (int j = 0; j < fruitSpawner.fruits[i].Length; j++)
				Destroy(fruitSpawner.fruits[i][j].gameObject);
				
		fruitSpawner.SpawnFruitsOnEmptyBoard();
		fruitSpawner.DestroyFruits();
	}
}
