/*
 * On click, when swaps are allowed, looks for two adjacent equal fruit that a third could join,
 * and briefly marks the cell that fruit would move into. Rows are searched before columns, and the
 * first hit ends the search. The cursor is shown by moving it onto the cell, then hidden 2 s later
 * by shifting it 1200 units along x.
 */
using UnityEngine;

public class HintButton : MonoBehaviour {

    public FruitSpawner                 fruitSpawner;
    public Transform                    hintCursor;
    public FruitAnihilator              fruitAnihliator;

    tk2dUIItem uiItem;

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
        // No hints during a clearing cycle, when cells can be null or moving.
        if (!fruitAnihliator.allowSwap)
            return;
        CheckHints();
    }

    private void showHint(Vector3 pos)
    {
        DalrilinAudio.Play("hint");
        hintCursor.localPosition = pos;
        // The cursor is placed 10 units lower in z than the target cell.
        hintCursor.localPosition += new Vector3(0, 0, -10.0f);
        Invoke("hideHint", 2.0f);
    }

    private void hideHint()
    {
        Vector3 pos = hintCursor.localPosition;
        // Hiding is a relative shift; showHint sets the position outright, so each new hint starts
        // from the cell.
        pos.x += 1200.0f;
        hintCursor.localPosition = pos;
    }


    /// <summary>
    /// type always holds the previous cell's type, so only neighbouring pairs are compared; j or i
    /// is the second fruit of the pair.
    /// </summary>
    public void CheckHints()
    {
        string type;
        for (int i = 0; i < 8; i++)
        {
            type = fruitSpawner.fruits[i][0].GetComponent<Fruit>().type;
            for (int j = 1; j < 6; j++)
            {
                if (fruitSpawner.fruits[i][j].GetComponent<Fruit>().type == type)
                {
                    if (CheckRow(i, j, type))
                    {
                        return;
                    }
                }
                type = fruitSpawner.fruits[i][j].GetComponent<Fruit>().type;
            }
        }
        for (int j = 0; j < 6; j++)
        {
            type = fruitSpawner.fruits[0][j].GetComponent<Fruit>().type;
            for (int i = 1; i < 8; i++)
            {
                if (fruitSpawner.fruits[i][j].GetComponent<Fruit>().type == type)
                {
                    if (CheckCol(i, j, type))
                    {
                        return;
                    }
                }
                type = fruitSpawner.fruits[i][j].GetComponent<Fruit>().type;
            }
        }
    }

    /// <summary>
    /// The pair lies in rows row - 1 and row. A hint is found when a fruit of the same type could
    /// move into the cell just below or just above the pair, from the neighbouring column or from
    /// one cell further along the same column. E.g. a pair in rows 3 and 4 with the same type at
    /// (5, col + 1) marks cell (5, col).
    /// </summary>
    private bool CheckCol(int row, int col, string type)
    {
        // row+1 and row-2 are the cells to fill; row+2 and row-3 are checked on their own.
        if (row + 1 < 8)
        {
            if (row + 2 < 8 && fruitSpawner.fruits[row + 2][col].GetComponent<Fruit>().type == type)
            {
                showHint(fruitSpawner.fruits[row + 1][col].position);
                return true;
            }
            if (col + 1 < 6)
            {
                if (fruitSpawner.fruits[row + 1][col + 1].GetComponent<Fruit>().type == type)
                {
                    showHint(fruitSpawner.fruits[row + 1][col].position);
                    return true;
                }
            }
            if (col - 1 >= 0)
            {
                if (fruitSpawner.fruits[row + 1][col - 1].GetComponent<Fruit>().type == type)
                {
                    showHint(fruitSpawner.fruits[row + 1][col].position);
                    return true;
                }
            }
        }

        if (row - 2 >= 0)
        {
            if (row - 3 >= 0 && fruitSpawner.fruits[row - 3][col].GetComponent<Fruit>().type == type)
            {
                showHint(fruitSpawner.fruits[row - 2][col].position);
                return true;
            }
            if (col + 1 < 6)
            {
                if (fruitSpawner.fruits[row - 2][col + 1].GetComponent<Fruit>().type == type)
                {
                    showHint(fruitSpawner.fruits[row - 2][col].position);
                    return true;
                }
            }
            if (col - 1 >= 0)
            {
                if (fruitSpawner.fruits[row - 2][col - 1].GetComponent<Fruit>().type == type)
                {
                    showHint(fruitSpawner.fruits[row - 2][col].position);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The same search along a row: the pair lies in columns col - 1 and col, and the cells to fill
    /// are col + 1 and col - 2. E.g. a pair in columns 1 and 2 with the same type at column 4 marks
    /// column 3.
    /// </summary>
    private bool CheckRow(int row, int col, string type)
    {
        if (col + 1 < 6)
        {
            // The extra bound check keeps col + 2 inside the 6 columns.
            if (col + 2 < 6 && fruitSpawner.fruits[row][col + 2].GetComponent<Fruit>().type == type)
            {
                showHint(fruitSpawner.fruits[row][col + 1].position);
                return true;
            }
            if (row + 1 < 8)
            {
                if (fruitSpawner.fruits[row + 1][col + 1].GetComponent<Fruit>().type == type)
                {
                    showHint(fruitSpawner.fruits[row][col + 1].position);
                    return true;
                }
            }
            if (row - 1 >= 0)
            {
                if (fruitSpawner.fruits[row - 1][col + 1].GetComponent<Fruit>().type == type)
                {
                    showHint(fruitSpawner.fruits[row][col + 1].position);
                    return true;
                }
            }
        }

        if (col - 2 >= 0)
        {
            // The extra bound check keeps col - 3 from going below column 0.
            if (col - 3 >= 0 && fruitSpawner.fruits[row][col - 3].GetComponent<Fruit>().type == type)
            {
                showHint(fruitSpawner.fruits[row][col - 2].position);
                return true;
            }
            if (row + 1 < 8)
            {
                if (fruitSpawner.fruits[row + 1][col - 2].GetComponent<Fruit>().type == type)
                {
                    showHint(fruitSpawner.fruits[row][col - 2].position);
                    return true;
                }
            }
            if (row - 1 >= 0)
            {
                if (fruitSpawner.fruits[row - 1][col - 2].GetComponent<Fruit>().type == type)
                {
                    showHint(fruitSpawner.fruits[row][col - 2].position);
                    return true;
                }
            }
        }
        return false;
    }
}
