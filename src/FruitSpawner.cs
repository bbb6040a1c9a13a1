/*
 * Holds the board as fruits[row][col], 8 rows of 6, with row 0 at the top, and fills empty cells
 * with random fruit that fall in from above. A reset fill covers every column and waits 2 s before
 * matching. An ordinary fill covers only the null cells above each column's first fruit and waits
 * 0.5 s. Both then call DestroyFruits, which starts FruitAnihilator's pass, so spawning and
 * clearing alternate until no run remains.
 */
using UnityEngine;

public class FruitSpawner : MonoBehaviour
{
    public Transform                Grid;
    public Transform                FruitsPrototypes;
    public Transform                FruitsParent;
    public FruitAnihilator          fruitAnihiliator;
    /// <summary>
    /// A null cell marks a gap awaiting refill.
    /// </summary>
    public Transform[][]            fruits;

    private void Awake()
    {
        SetFruits();
    }

    public void SetFruits()
    {
        fruits = new Transform[8][] { new Transform[6], new Transform[6], new Transform[6], new Transform[6], new Transform[6],
                                new Transform[6], new Transform[6], new Transform[6]};
    }

    void Start()
    {
        Time.timeScale = 1.0f;
        // Main.reset chooses between a full-board fill and a gap fill.
        SpawnFruits(Main.reset);
    }

    public void SpawnFruits(bool reset)
    {
        if (reset)
        {
            SpawnFruitsOnEmptyBoard();
            Main.reset = false;
            Invoke("DestroyFruits", 2.0f);
        }
        else
        {
            // lowestEmptyRow ends as the lowest empty row above the first fruit, or -1 if the top
            // cell is filled. This relies on gaps existing only at the top, which the shifts
            // guarantee.
            for (int i = 0; i < 6; i++)
            {
                int lowestEmptyRow = -1;
                for (int j = 0; j < 8; j++)
                {
                    if (fruits[j][i] != null)
                        break;
                    lowestEmptyRow = j;
                }

                if (lowestEmptyRow != -1)
                    SpawnColumn(i, lowestEmptyRow);
            }
            Invoke("DestroyFruits", 0.5f);
        }

    }

    public void SpawnFruitsOnEmptyBoard()
    {
        for (int i = 0; i < 6; i++)
        {
            SpawnColumn(i, 7);
        }
    }

    /// <summary>
    /// Creates fruit for rows row down to 0, stacked above the board from y 700 in steps of 110,
    /// all at the x of cell (row, col), then animates each to its own cell; e.g. row 2 gives rows
    /// 2, 1, 0 at y 700, 810, 920.
    /// </summary>
    public void SpawnColumn(int col, int row)
    {
        float spawnHeight = 700;

        for (int i = row; i >= 0; i--)
        {
            Transform fruit = CreateRandomFruit(i, col);
            fruit.parent = FruitsParent;

            fruits[i][col] = fruit;

            Vector3 pos = Grid.FindChild(row.ToString() + col.ToString()).position;
            pos.y = spawnHeight;
            pos.z = -3f;
            spawnHeight += 110;

            fruit.position = pos;
        }

        for (int i = row; i >= 0; i--)
        {
            Vector3 destPos = Grid.FindChild(i.ToString() + col.ToString()).position;
            destPos.z = -3f;
            DalrilinAnimate.Move(fruits[i][col], fruits[i][col].position, destPos, CurveType.Smooth, 0.4f,true,false);
        }
    }

    private Transform CreateRandomFruit(int row, int col)
    {
        // The integer overload excludes the maximum, so one of the first five prototype children
        // is chosen.
        int fruitIndex = Random.Range(0, 5);

        Transform fruit = FruitsPrototypes.GetChild(fruitIndex).Clone();

        fruit.GetComponent<Fruit>().row = row;
        fruit.GetComponent<Fruit>().col = col;
        return fruit;
    }

    /// <summary>
    /// Called by name through Invoke after each fill.
    /// </summary>
    public void DestroyFruits()
    {
        fruitAnihiliator.AnihilateFruits();
    }
}
