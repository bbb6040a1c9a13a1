/*
 * Finds runs of three or more equal fruit types on FruitSpawner's 8-row by 6-column board, scores
 * them, destroys them and drops the fruit above into the gap. Each pass removes at most one run,
 * checking rows before columns. A removal schedules FruitSpawner.SpawnFruits 0.5 s later, and that
 * call in turn schedules AnihilateFruits again, so the board is cleared one run per cycle. Only a
 * pass that finds no run sets allowSwap back to true and runs the scramble check. Each removal
 * also shows a scaling, rising label over the board.
 */
using UnityEngine;
using System.Collections;

public class FruitAnihilator : MonoBehaviour {

    public Transform                    Grid;
    public FruitSpawner                 fruitSpawner;
    /// <summary>
    /// Set true when a pass removes a run; a row pass that finds none sets it false, and it stays
    /// false unless the column pass then finds a run.
    /// </summary>
    public bool                         removedFruits;

    /// <summary>
    /// False from the start of a clearing cycle until a full pass finds no run; HintButton refuses
    /// hints while it is false.
    /// </summary>
    public bool                         allowSwap;
    public ScrambleFruits               scrambleFruits;
    public LevelEnd                     levelEnd;
    public Transform                    Good;
    public Transform                    Awesome;

	public void AnihilateFruits()
    {
        allowSwap = false;
        CheckAndDestroyRows();
    }

    public void CheckAndDestroyRows()
    {
        // Counts runs of equal type left to right; a run is only acted on when the type changes or
        // the row ends, so j is one past the run's last fruit.
        for (int i = 0; i < 8; i++)
        {
            int rowCount = 1;
            string type = fruitSpawner.fruits[i][0].GetComponent<Fruit>().type;
            for (int j = 1; j < 6; j++)
            {
                if (fruitSpawner.fruits[i][j].GetComponent<Fruit>().type == type)
                {
                    rowCount++;
                }
                else
                {
                    if (rowCount >= 3)
                    {
                            levelEnd.AddScore(rowCount);
                            // For a run in columns 2 to 4 closed at j = 5, the label spawns over
                            // column 5 - 3/2 = 4.
                            SpawnBonus(fruitSpawner.fruits[i][j - rowCount / 2].position, rowCount);
                            DestroyRow(i, j, rowCount);
                            rowCount = 1;
                            removedFruits = true;
                            // Returning after one run lets the board shift and refill before it is
                            // scanned again.
                            return;
                    }
                    rowCount = 1;
                    type = fruitSpawner.fruits[i][j].GetComponent<Fruit>().type;
                }
            }
            // A run that reaches the last column never hits the else branch, so it is closed here
            // with 6 as its end index.
            if (rowCount >= 3)
            {
                SpawnBonus(fruitSpawner.fruits[i][6 - rowCount / 2].position, rowCount);
                levelEnd.AddScore(rowCount);
                DestroyRow(i, 6, rowCount);
                removedFruits = true;
                return;
            }
        }
        // Columns are checked only when no row has a run.
        removedFruits = false;
        CheckAndDestroyCols();
    }

    public void CheckAndDestroyCols()
    {
        for (int i = 0; i < 6; i++)
        {
            int rowCount = 1;
            string type = fruitSpawner.fruits[0][i].GetComponent<Fruit>().type;
            for (int j = 1; j < 8; j++)
            {
                if (fruitSpawner.fruits[j][i].GetComponent<Fruit>().type == type)
                {
                    rowCount++;
                }
                else
                {
                    if (rowCount >= 3)
                    {
                        // Column labels spawn over the run's first row, j - rowCount.
                        SpawnBonus(fruitSpawner.fruits[j - rowCount][i].position, rowCount);
                        levelEnd.AddScore(rowCount);
                        DestroyCol(i, j, rowCount);
                        rowCount = 1;
                        removedFruits = true;
                        return;
                    }
                    rowCount = 1;
                    type = fruitSpawner.fruits[j][i].GetComponent<Fruit>().type;
                }
            }
            //czy ostatnie 3 nie sa oczkiem
            if (rowCount >= 3)
            {
                // A run reaching the bottom row is closed here with 8 as its end index.
                SpawnBonus(fruitSpawner.fruits[8 - rowCount][i].position, rowCount);
                levelEnd.AddScore(rowCount);
                DestroyCol(i, 8, rowCount);
                removedFruits = true;
                return;
            }
        }
        // Swaps are re-enabled before the scramble check, so the refill of a scrambled board
        // blocks them again until its own passes find no line.
        allowSwap = true;
        CheckForScramble();
    }

    public void CheckForScramble()
    {
        scrambleFruits.CheckForScramble();
    }

    /// <summary>
    /// Destroys columns lastColIndex - countOfElements through lastColIndex - 1 of one row, then
    /// drops each of those columns by one cell.
    /// </summary>
    private void DestroyRow(int rowIndex, int lastColIndex, int countOfElements)
    {
        for (int i = lastColIndex - countOfElements; i < lastColIndex; i++)
        {
            Destroy(fruitSpawner.fruits[rowIndex][i].gameObject);
        }

        ReArangeRow(rowIndex, lastColIndex - countOfElements, countOfElements);
    }

    /// <summary>
    /// For each emptied column, copies every fruit from the row above into the row below, from the
    /// removed row upward, so each cell is overwritten only after its fruit has moved down.
    /// </summary>
    public void ReArangeRow(int row, int startIndex, int elementsCount)
    {
        for (int i = startIndex; i < startIndex + elementsCount; i++)
        {
            for (int j = row - 1; j >= 0; j--)
            {
                fruitSpawner.fruits[j + 1][i] = fruitSpawner.fruits[j][i];
                // fruits[j][i] and fruits[j + 1][i] now hold the same transform, so this raises
                // the moved fruit's row index.
                fruitSpawner.fruits[j][i].GetComponent<Fruit>().row += 1;
                Vector3 start = fruitSpawner.fruits[j + 1][i].position;
                int r = fruitSpawner.fruits[j + 1][i].GetComponent<Fruit>().row;
                int c = fruitSpawner.fruits[j + 1][i].GetComponent<Fruit>().col;
                Vector3 dest = GridToVectorPosition(r, c);
                dest.z = -3f;
                start.z = -3f;
                DalrilinAnimate.Move(fruitSpawner.fruits[j + 1][i], start, dest, CurveType.Smooth, 0.4f,false,false);
            }
            // The top cell is left null; SpawnFruits refills the null cells above each column's
            // first fruit.
            fruitSpawner.fruits[0][i] = null;
        }
        // The refill is scheduled 0.5 s out, after the 0.4 s moves have run.
        Invoke("SpawnNewFruits", 0.5f);
    }

    private Vector3 GridToVectorPosition(int row, int col)
    {
        // The cell's child name is the row digit followed by the column digit, e.g. row 3, column
        // 5 gives "35".
        return Grid.FindChild(row.ToString() + col.ToString()).position;
    }

    /// <summary>
    /// Destroys rows lastRowIndex - countOfElements through lastRowIndex - 1 of one column, then
    /// drops the fruit above by that many cells.
    /// </summary>
    private void DestroyCol(int colIndex, int lastRowIndex, int countOfElements)
    {
        for (int i = lastRowIndex - countOfElements; i < lastRowIndex; i++)
        {
            Destroy(fruitSpawner.fruits[i][colIndex].gameObject);
        }
        ReArangeCol(colIndex, lastRowIndex - countOfElements, countOfElements);
    }

    /// <summary>
    /// Moves each fruit above the run down by elementsCount, starting just above the run; e.g. for
    /// start 4 and count 3, row 3 goes to 6, 2 to 5, 1 to 4 and 0 to 3, then rows 0 to 2 are set to
    /// null.
    /// </summary>
    public void ReArangeCol(int col, int startIndex, int elementsCount)
    {
        for (int i = startIndex - 1; i >= 0; i--)
        {
            fruitSpawner.fruits[i + elementsCount][col] = fruitSpawner.fruits[i][col];
            fruitSpawner.fruits[i + elementsCount][col].GetComponent<Fruit>().row += elementsCount;
            Vector3 start = fruitSpawner.fruits[i][col].position;
            int r = fruitSpawner.fruits[i + elementsCount][col].GetComponent<Fruit>().row;
            int c = fruitSpawner.fruits[i + elementsCount][col].GetComponent<Fruit>().col;
            Vector3 dest = GridToVectorPosition(r, c);
            dest.z = -3f;
            start.z = -3f;
            DalrilinAnimate.Move(fruitSpawner.fruits[i][col], start, dest, CurveType.Smooth, 0.4f,false,false);
        }
        for (int i = 0; i < elementsCount; i++)
        {
            fruitSpawner.fruits[i][col] = null;
        }
        Invoke("SpawnNewFruits", 0.5f);

    }

    /// <summary>
    /// type is the run length: exactly 3 clones the Good label, any longer run clones Awesome;
    /// language setting 1 replaces the text with the localized entry.
    /// </summary>
    private void SpawnBonus(Vector3 pos, int type)
    {
        DalrilinAudio.Play("pop");
        Transform bonusToClone;

        if (type == 3)
        {
            bonusToClone = Good.Clone();
            if (PlayerPrefs.GetInt("language") == 1)
            {
                bonusToClone.GetComponent<tk2dTextMesh>().text = Localization.languages["GOOD"];   
            }

        }
        else
        {
            bonusToClone = Awesome.Clone();
            if (PlayerPrefs.GetInt("language") == 1)
            {
                bonusToClone.GetComponent<tk2dTextMesh>().text = Localization.languages["AWESOME"];   
            }
        }

        // Puts the label 10 units lower in z than the fruit, which sit at z -3.
        pos.z -= 10;

        bonusToClone.position = pos;

        StartCoroutine(FloatingText(bonusToClone, 1.2f));
    }

    /// <summary>
    /// Grows the label from 0 by 2 per second until it reaches maxScale (about 0.6 s for 1.2),
    /// raising it 2 units each frame, then destroys it.
    /// </summary>
    private IEnumerator FloatingText(Transform txt, float maxScale)
    {
        float currScale = 0;
        while (currScale < maxScale)
        {
            currScale += Time.deltaTime * 2;
            txt.localScale = new Vector3(currScale, currScale, 1);
            Vector3 pos = txt.position;
            pos.y += 2f;
            txt.position = pos;
            yield return null;
        }
        Destroy(txt.gameObject);
        yield return null;
    }

    /// <summary>
    /// Called by name through Invoke; refills the gaps without a full reset.
    /// </summary>
    private void SpawnNewFruits()
    {
        fruitSpawner.SpawnFruits(false);
    }
    
}
