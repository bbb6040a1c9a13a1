using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the example does: its scenes, scene 0, the frame loop, clicks and keys.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Player.Reset();
        // The scripts' own statics start fresh with each run of the game.
        SwapFruits.SwapHappen = false;
        Main.reset = false;
        Scenes.Register();
        Application.LoadLevelAsync(0);
        Player.Frame();
    }

    protected static T Find<T>(string path)
    {
        return GameObject.Find(path).GetComponent<T>();
    }

    protected static FruitSpawner Spawner
    {
        get { return Find<FruitSpawner>("/Game/Board"); }
    }

    protected static FruitAnihilator Anihilator
    {
        get { return Find<FruitAnihilator>("/Game/Board"); }
    }

    /// <summary>
    /// Boots to the menu, plays, and runs until swaps are allowed.
    /// </summary>
    protected static void Play()
    {
        Player.Run(3f);
        Host.Click("/Menu/Play");
        Player.Run(1.5f);
        Settle();
    }

    protected static void Settle()
    {
        for (int i = 0; i < 300 && !Anihilator.allowSwap; i++)
        {
            Player.Run(0.1f);
        }
        Assert.True(Anihilator.allowSwap);
    }

    protected static string Type(int row, int col)
    {
        return Spawner.fruits[row][col].GetComponent<Fruit>().type;
    }

    /// <summary>
    /// Sets the board's types, a string a row, each letter a fruit type's first letter.
    /// </summary>
    protected static void SetBoard(params string[] rows)
    {
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 6; col++)
            {
                Spawner.fruits[row][col].GetComponent<Fruit>().type = Scenes.fruitTypes.First(t => t[0] == rows[row][col]);
            }
        }
    }

    protected static bool HasRun()
    {
        Func<int, int, string> at = Type;
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 6; col++)
            {
                if ((col < 4 && at(row, col) == at(row, col + 1) && at(row, col) == at(row, col + 2))
                    || (row < 6 && at(row, col) == at(row + 1, col) && at(row, col) == at(row + 2, col)))
                {
                    return true;
                }
            }
        }
        return false;
    }
}

public class GameTests : GameTest
{
    [Fact]
    public void SplashBootsAndTheMenuIsLoadedBehindAHiddenOverlay()
    {
        Player.Run(1.2f);
        Assert.Equal("Boot", Scenes.loaded);
        Assert.NotNull(GameObject.Find("/Dalrilin/Overlay"));

        Player.Run(1.8f);
        Assert.Equal("Menu", Scenes.loaded);
        Assert.Null(GameObject.Find("/Splash"));
        Assert.Null(GameObject.Find("/Dalrilin/Overlay"));
        Assert.Equal(0f, Main.overlay.GetComponent<tk2dSprite>().color.a);
    }

    [Fact]
    public void PlayFillsTheBoardWithSettledFruitsAndNoRunLeft()
    {
        Play();

        Assert.Equal("Game", LevelEnd.levelMod);
        Transform grid = GameObject.Find("/Game/Grid").transform;
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 6; col++)
            {
                Transform fruit = Spawner.fruits[row][col];
                Assert.Equal(row, fruit.GetComponent<Fruit>().row);
                Assert.Equal(col, fruit.GetComponent<Fruit>().col);
                Vector3 cell = grid.FindChild(row.ToString() + col.ToString()).position;
                Assert.Equal(new Vector3(cell.x, cell.y, -3f), fruit.position);
            }
        }
        Assert.Equal(48, GameObject.Find("/Game/Fruits").transform.childCount);
        Assert.False(HasRun());
    }

    [Fact]
    public void TheScoreBarShowsTheScoreWithTheMatchJustMade()
    {
        Play();
        LevelEnd levelEnd = Find<LevelEnd>("/Game/Board");
        int score = int.Parse(Find<tk2dTextMesh>("/Game/TotalScore").text);

        levelEnd.AddScore(4);

        Assert.Equal((score + 10) / 100f, Find<tk2dClippedSprite>("/Game/ScoreBar").clipTopRight.x, 4);
    }
}
