using UnityEngine;

/// <summary>
/// A fruit on the board: its cell (row 0 at the top) and its kind; equal types form lines.
/// </summary>
public class Fruit : MonoBehaviour
{
	public int row;
	public int col;
	public string type;
}
