/*
 * Drives the whole game through its scenes, clicks, key presses and frame steps, and checks the
 * board, scoring, hints, win and pause panels and the menu. GameTest's constructor resets the
 * player and the scripts' statics, fixes the random seed, registers the scenes and loads scene 0,
 * so every test starts at boot and must wait in game time to reach the menu or a level. Play walks
 * from the menu into a level and waits, through Settle, until swaps are allowed. The board is read
 * through FruitSpawner.fruits, indexed [row][col] over 8 rows and 6 columns. SetBoard rewrites
 * fruit types in place, so a test decides exactly which lines and moves exist before it triggers
 * clearing, hints or swaps.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the example does: its scenes, scene 0, the frame loop, clicks and keys.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// A board with no two equal neighbours, so no line and no move.
    /// </summary>
    protected static readonly string[] noMoves =
    {
        "abcgla", "cglabc", "labcgl", "bcglab", "glabcg", "abcgla", "cglabc", "labcgl"
    };

    /// <summary>
    /// The order matters: statics are cleared and the seed set before the first scene loads, so
    /// scripts that read them on start see fresh values rather than those a previous test left
    /// behind.
    /// </summary>
    protected GameTest()
    {
        Player.Reset();
        // The scripts' own statics start fresh with each run of the game.
        SwapFruits.FirstFruitSelected = false;
        Main.reset = false;
        // Seeding 0 makes the spawner's random fruit picks repeat from one run to the next, so the
        // board a test starts from, and how long it takes to settle, stay the same.
        UnityEngine.Random.InitState(0);
        Scenes.Register();
        Application.LoadLevelAsync(0);
        // One frame is stepped after the load request; the timings in the tests (Boot at 1.2 s,
        // Menu by 3 s) are counted from here.
        Player.Frame();
    }

    /// <summary>
    /// GameObject.Find returns null when no object matches the path, so a wrong or missing path
    /// fails as a NullReferenceException here rather than as an assertion.
    /// </summary>
    protected static T Find<T>(string path)
    {
        return GameObject.Find(path).GetComponent<T>();
    }

    /// <summary>
    /// Both Spawner and Anihilator are looked up again on every access, so after a scene reload
    /// they return the new board's components and not destroyed ones.
    /// </summary>
    protected static FruitSpawner Spawner
    {
        get { return Find<FruitSpawner>("/Game/Board"); }
    }

    protected static FruitAnihilator Anihilator
    {
        get { return Find<FruitAnihilator>("/Game/Board"); }
    }

    /// <summary>
    /// This is the displayed text, so tests either parse it with int.Parse or compare it as a
    /// string, for example "0" before the first score.
    /// </summary>
    protected static string Score
    {
        get { return Find<tk2dTextMesh>("/Game/TotalScore").text; }
    }

    /// <summary>
    /// Boots to the menu, plays, and runs until swaps are allowed.
    /// </summary>
    protected static void Play(string button = "/Menu/Play")
    {
        // Three seconds covers the splash and boot until the menu exists, as the splash test
        // shows.
        Player.Run(3f);
        // The button is a parameter so the Mode button can be checked to reach the same level as
        // Play.
        Host.Click(button);
        // This gives the game scene time to load. Settle then waits for the falling fruits to come
        // to rest.
        Player.Run(1.5f);
        Settle();
    }

    protected static void Settle()
    {
        // Polls in 0.1 s steps up to 300 times, so at most 30 s of game time, and stops as soon as
        // allowSwap turns true. The assertion then fails only if swaps stayed blocked for the
        // whole wait.
        for (int i = 0; i < 300 && !Anihilator.allowSwap; i++)
        {
            Player.Run(0.1f);
        }
        Assert.True(Anihilator.allowSwap);
    }

    protected static Transform Fruit(int row, int col)
    {
        // Cells emptied by a clear hold null until they are refilled, as the run test checks for
        // the top cell.
        return Spawner.fruits[row][col];
    }

    protected static string Type(int row, int col)
    {
        // Reads the type string on the cell's Fruit component. An empty cell makes this throw, so
        // callers need a full board.
        return Fruit(row, col).GetComponent<Fruit>().type;
    }

    /// <summary>
    /// Gives the board the types of noMoves (a letter a fruit type's first letter), then makes the
    /// cells given as row, col pairs melons, a type found nowhere else.
    /// </summary>
    protected static void SetBoard(params int[] melons)
    {
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 6; col++)
            {
                // First picks the first type in Scenes.fruitTypes whose first letter matches the
                // noMoves letter, and it throws if no type starts with that letter. Only types
                // change; the transforms, and so positions and row/col fields, stay as they were.
                Fruit(row, col).GetComponent<Fruit>().type = Scenes.fruitTypes.First(t => t[0] == noMoves[row][col]);
            }
        }
        // Cells come as row, col pairs. For example SetBoard(4, 1, 4, 2, 4, 3) turns three
        // neighbours in row 4 into a horizontal line, and SetBoard() leaves the board with no move
        // at all.
        for (int i = 0; i < melons.Length; i += 2)
        {
            Fruit(melons[i], melons[i + 1]).GetComponent<Fruit>().type = "melon";
        }
    }

    protected static bool HasRun()
    {
        // at only shortens the checks below. Like Type, it throws on an empty cell.
        Func<int, int, string> at = Type;
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 6; col++)
            {
                // col < 4 keeps col + 2 inside the 6 columns and row < 6 keeps row + 2 inside the
                // 8 rows. Melons at (4,1), (4,2) and (4,3) return true when row 4, col 1 is
                // checked.
                if ((col < 4 && at(row, col) == at(row, col + 1) && at(row, col) == at(row, col + 2))
                    || (row < 6 && at(row, col) == at(row + 1, col) && at(row, col) == at(row + 2, col)))
                {
                    return true;
                }
            }
        }
        return false;
    }

    protected static void Key()
    {
        // Escape is pressed and then one frame is stepped, so scripts that poll input during their
        // update see the key before the test asserts.
        Player.Press(KeyCode.Escape);
        Player.Frame();
    }
}

public class GameTests : GameTest
{
    /// <summary>
    /// At 1.2 s the Boot scene shows with its overlay. By 3 s the menu is loaded, the splash and
    /// overlay objects are gone, and the kept overlay sprite is fully transparent.
    /// </summary>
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

    [Theory]
    [InlineData("/Menu/Play")]
    [InlineData("/Menu/Mode")]
    public void PlayFillsTheBoardWithSettledFruitsAndNoRunLeft(string button)
    {
        // levelMod is cleared first, so the later "Game" can only have been set by pressing the
        // button.
        LevelEnd.levelMod = null;
        Play(button);

        Assert.Equal("Game", LevelEnd.levelMod);
        Transform grid = GameObject.Find("/Game/Grid").transform;
        for (int row = 0; row < 8; row++)
        {
            for (int col = 0; col < 6; col++)
            {
                Assert.Equal(row, Fruit(row, col).GetComponent<Fruit>().row);
                Assert.Equal(col, Fruit(row, col).GetComponent<Fruit>().col);
                // Grid cells are named by the row digit followed by the column digit, for example
                // "23" for row 2, column 3. Each fruit must sit on its cell's x and y at z -3 and
                // know its own row and col.
                Vector3 cell = grid.FindChild(row.ToString() + col.ToString()).position;
                Assert.Equal(new Vector3(cell.x, cell.y, -3f), Fruit(row, col).position);
            }
        }
        // 48 is 8 rows times 6 columns, so no extra or leftover fruit sits under /Game/Fruits.
        Assert.Equal(48, GameObject.Find("/Game/Fruits").transform.childCount);
        Assert.False(HasRun());
    }

    /// <summary>
    /// Each case lists the run's cells as pairs. Three in a row scores 5 ("GOOD"), four scores 10
    /// and five scores 50 ("AWESOME"). The last two cases check vertical runs in column 2.
    /// </summary>
    [Theory]
    [InlineData("GOOD", 5, new[] { 4, 1, 4, 2, 4, 3 })]
    [InlineData("AWESOME", 10, new[] { 4, 2, 4, 3, 4, 4, 4, 5 })]
    [InlineData("AWESOME", 50, new[] { 4, 0, 4, 1, 4, 2, 4, 3, 4, 4 })]
    [InlineData("GOOD", 5, new[] { 3, 2, 4, 2, 5, 2 })]
    [InlineData("AWESOME", 10, new[] { 4, 2, 5, 2, 6, 2, 7, 2 })]
    public void ARunScoresShowsItsBonusAndIsClearedUntilNoRunIsLeft(string bonus, int points, int[] run)
    {
        Play();
        SetBoard(run);
        int score = int.Parse(Score);
        // above is the fruit just over the run's first cell. After clearing, it must land on the
        // run's last row. With run rows 3 to 5 in column 2, (2,2) falls to row 5. With a
        // horizontal run in row 4, (3,1) falls into row 4.
        Transform above = Fruit(run[0] - 1, run[1]);
        Transform[] melons = Enumerable.Range(0, run.Length / 2).Select(i => Fruit(run[2 * i], run[2 * i + 1])).ToArray();

        Anihilator.AnihilateFruits();

        Assert.Equal((score + points).ToString(), Score);
        Assert.Equal(bonus, GameObject.Find("/" + bonus + "(Clone)").GetComponent<tk2dTextMesh>().text);
        Assert.True(Anihilator.removedFruits);
        Assert.False(Anihilator.allowSwap);
        // Everything in the column shifts down at once, so its top cell is left empty until the
        // refill.
        Assert.Null(Fruit(0, run[1]));
        Assert.Same(above, Fruit(run[run.Length - 2], run[1]));
        // Destroyed objects compare equal to null with the engine's == only after the frame ends.
        // That is why a frame is stepped and == null is used instead of Assert.Null.
        Player.Frame();
        Assert.All(melons, melon => Assert.True(melon == null));

        // 0.55 s lets new fruits fill every empty cell. Settle then waits for any chain clears, so
        // no line is left.
        Player.Run(0.55f);
        Assert.All(Enumerable.Range(0, 48), i => Assert.NotNull(Fruit(i / 6, i % 6)));
        Assert.Equal(run[run.Length - 2], above.GetComponent<Fruit>().row);
        Settle();
        Assert.False(HasRun());
    }

    [Fact]
    public void TheBonusTextIsKoreanForLanguageOneAndGrowsRisesAndGoes()
    {
        Play();
        // The language is set after Play but before the clear, so the bonus text is localized when
        // it is spawned.
        PlayerPrefs.SetInt("language", 1);
        SetBoard(4, 1, 4, 2, 4, 3);

        Anihilator.AnihilateFruits();
        Transform bonus = GameObject.Find("/GOOD(Clone)").transform;
        // The bonus's starting height is recorded. After 0.3 s it must have risen and scaled into
        // 0.5 to 0.7. After 0.7 s in total it is destroyed.
        float y = bonus.position.y;
        Player.Run(0.3f);

        Assert.Equal(Localization.languages["GOOD"], bonus.GetComponent<tk2dTextMesh>().text);
        Assert.InRange(bonus.localScale.x, 0.5f, 0.7f);
        Assert.True(bonus.position.y > y);
        Player.Run(0.4f);
        Assert.True(bonus == null);
    }

    [Fact]
    public void ARunShorterThanThreeScoresNothing()
    {
        Play();
        string score = Score;

        // A count of 2 is below a line's minimum of three, so the displayed score must not change.
        Find<LevelEnd>("/Game/Board").AddScore(2);

        Assert.Equal(score, Score);
    }

    [Fact]
    public void ASelectedFruitPulsesAndANeighbourSwapThatMakesNoLineIsSwappedBack()
    {
        Play();
        // Melons at (6,0), (6,1) and (6,3) leave one move on the board (into (6,2)), so no
        // scramble interferes. Swapping (0,0) with (0,1) still makes no line.
        SetBoard(6, 0, 6, 1, 6, 3);
        Transform first = Fruit(0, 0), second = Fruit(0, 1), cursor = GameObject.Find("/Game/Cursor").transform;

        Host.Click("/Game/Grid/00");
        Assert.True(SwapFruits.FirstFruitSelected);
        // The cursor jumps onto the selected fruit at z -10, in front of the fruits at -3.
        Assert.Equal(new Vector3(first.position.x, first.position.y, -10f), cursor.position);
        // Over 60 frames the cursor's x scale must swing roughly between 0.85–0.9 and 1.1–1.15.
        float[] range = HelperTests.Pulse(cursor, 60);
        Assert.InRange(range[0], 0.85f, 0.9f);
        Assert.InRange(range[1], 1.1f, 1.15f);

        // The neighbour click swaps the two fruits in the array at once, blocks further swaps and
        // parks the cursor at the origin.
        Host.Click("/Game/Grid/01");
        Assert.False(Anihilator.allowSwap);
        Assert.Same(second, Fruit(0, 0));
        Assert.Equal(Vector3.zero, cursor.position);
        // After 0.6 s the failed swap is undone in the array. After another 0.6 s swaps are
        // allowed again and the second fruit is back on cell 01's position with col 1.
        Player.Run(0.6f);
        Assert.Same(first, Fruit(0, 0));
        Player.Run(0.6f);
        Assert.True(Anihilator.allowSwap);
        Assert.Equal(new Vector3(-165, 385, -3), second.position);
        Assert.Equal(1, second.GetComponent<Fruit>().col);
    }

    [Fact]
    public void ASwapThatMakesALineIsKept()
    {
        Play();
        // Moving the melon at (1,0) up into (0,0) completes row 0's columns 0 to 2. That is a
        // three-line, worth 5 points.
        SetBoard(0, 1, 0, 2, 1, 0);
        Transform melon = Fruit(1, 0), other = Fruit(0, 0);
        int score = int.Parse(Score);

        Host.Click("/Game/Grid/10");
        Host.Click("/Game/Grid/00");
        // After 0.55 s the moved melon is cleared. The fruit that went down to (1,0) stays there,
        // because row 0 above it is refilled.
        Player.Run(0.55f);

        Assert.True(melon == null);
        Assert.Equal((score + 5).ToString(), Score);
        Assert.Same(other, Fruit(1, 0));
        Assert.Equal(1, other.GetComponent<Fruit>().row);
    }

    [Fact]
    public void AFarOrTheSameFruitDeselectsAndNoClickCountsWhileSwapsAreBlocked()
    {
        Play();
        SetBoard();
        Transform first = Fruit(0, 0);

        // (2,2) is not next to (0,0), so the second click deselects instead of swapping. Clicking
        // the same cell twice also deselects, and nothing on the board moves.
        Host.Click("/Game/Grid/00");
        Host.Click("/Game/Grid/22");
        Assert.False(SwapFruits.FirstFruitSelected);
        Host.Click("/Game/Grid/00");
        Host.Click("/Game/Grid/00");
        Assert.False(SwapFruits.FirstFruitSelected);
        Assert.Equal(Vector3.zero, GameObject.Find("/Game/Cursor").transform.position);
        Assert.True(Anihilator.allowSwap);
        Assert.Same(first, Fruit(0, 0));

        // While allowSwap is false, a click selects nothing.
        Anihilator.allowSwap = false;
        Host.Click("/Game/Grid/00");
        Assert.False(SwapFruits.FirstFruitSelected);
    }

    /// <summary>
    /// Each case places two melons and one more that could be moved into the gap to complete a
    /// line. The hint must mark the gap cell, (row, col). The third melon sits beyond the gap in
    /// line with the pair, or beside the gap on either side, for horizontal and vertical pairs.
    /// </summary>
    [Theory]
    [InlineData(2, 3, new[] { 2, 1, 2, 2, 2, 4 })]
    [InlineData(2, 3, new[] { 2, 1, 2, 2, 3, 3 })]
    [InlineData(2, 3, new[] { 2, 1, 2, 2, 1, 3 })]
    [InlineData(2, 2, new[] { 2, 3, 2, 4, 2, 1 })]
    [InlineData(2, 2, new[] { 2, 3, 2, 4, 3, 2 })]
    [InlineData(2, 2, new[] { 2, 3, 2, 4, 1, 2 })]
    [InlineData(4, 2, new[] { 2, 2, 3, 2, 5, 2 })]
    [InlineData(4, 2, new[] { 2, 2, 3, 2, 4, 3 })]
    [InlineData(4, 2, new[] { 2, 2, 3, 2, 4, 1 })]
    [InlineData(5, 2, new[] { 6, 2, 7, 2, 4, 2 })]
    [InlineData(5, 2, new[] { 6, 2, 7, 2, 5, 3 })]
    [InlineData(5, 2, new[] { 6, 2, 7, 2, 5, 1 })]
    public void HintMarksTheCellToFillAndTheBoardIsNotScrambled(int row, int col, int[] melons)
    {
        Play();
        SetBoard(melons);
        Transform hint = GameObject.Find("/Game/HintCursor").transform;
        // The board is flattened before the hint and scramble check, so the order of fruits can be
        // compared afterwards.
        Transform[] fruits = Spawner.fruits.SelectMany(r => r).ToArray();

        Host.Click("/Game/Hint");
        Vector3 cell = Fruit(row, col).position;
        // The hint cursor sits on the gap cell, 10 units nearer in z. A source playing the "hint"
        // clip must exist.
        Assert.Equal(new Vector3(cell.x, cell.y, cell.z - 10f), hint.localPosition);
        Assert.Contains(Resources.FindObjectsOfTypeAll<AudioSource>(), s => s.clip.name == "hint");
        // After 2.05 s the hint cursor has been moved 1200 units to the right of the cell.
        Player.Run(2.05f);
        Assert.Equal(cell.x + 1200f, hint.localPosition.x);

        // Because a move exists, the scramble check must leave every fruit where it was, in the
        // same order.
        Find<ScrambleFruits>("/Game/Board").CheckForScramble();
        Player.Frame();
        Assert.Equal(fruits, Spawner.fruits.SelectMany(r => r));
    }

    [Fact]
    public void ABoardWithNoMoveGivesNoHintAndIsScrambled()
    {
        Play();
        // Without melons the board has no move, so the hint cursor stays where it was parked.
        SetBoard();
        Transform hint = GameObject.Find("/Game/HintCursor").transform;
        Vector3 parked = hint.localPosition;
        Transform first = Fruit(0, 0);

        Host.Click("/Game/Hint");
        Assert.Equal(parked, hint.localPosition);
        // The scramble check prints its message. One frame later the old fruit at (0,0) is
        // destroyed.
        string[] output = HelperTests.Output(() => Find<ScrambleFruits>("/Game/Board").CheckForScramble());
        Player.Frame();

        Assert.Contains("Scramble called...", output);
        Assert.True(first == null);
        // After 4 s and a settle, all 48 cells are refilled and no line remains.
        Player.Run(4f);
        Settle();
        Assert.All(Enumerable.Range(0, 48), i => Assert.NotNull(Fruit(i / 6, i % 6)));
        Assert.False(HasRun());
    }

    [Fact]
    public void TheScoreBarShowsTheScoreWithTheMatchJustMade()
    {
        // The level and saved score are stored before Play, so the level reads them on start.
        PlayerPrefs.SetInt("Game", 3);
        PlayerPrefs.SetInt("GamecurrentScore", 200);
        Play();
        LevelEnd levelEnd = Find<LevelEnd>("/Game/Board");
        int score = int.Parse(Score);

        // A four-line adds 10 points. The bar's clip fraction must equal (score + 10 − 200) / 600,
        // compared to 4 decimal places.
        levelEnd.AddScore(4);

        Assert.Equal((score + 10 - 200) / 600f, Find<tk2dClippedSprite>("/Game/ScoreBar").clipTopRight.x, 4);
    }

    /// <summary>
    /// Enters level 0 (target 100) from a score of 0, with no line on the board, and wins it with 105.
    /// </summary>
    private static LevelEnd Win()
    {
        Player.Run(3f);
        Host.Click("/Menu/Play");
        // The board is overwritten before the falling fruits settle. The melons give a move but no
        // line, so nothing scores on its own.
        Player.Run(0.6f);
        SetBoard(6, 0, 6, 1, 6, 3);
        Player.Run(0.6f);
        Assert.Equal("0", Score);
        LevelEnd levelEnd = Find<LevelEnd>("/Game/Board");
        // Two five-lines give 50 + 50 = 100. The win panel is still off screen at x 1400 after a
        // frame, so reaching exactly 100 does not win.
        levelEnd.AddScore(5);
        levelEnd.AddScore(5);
        Player.Frame();
        Assert.Equal(1400f, GameObject.Find("/Game/WinMenu").transform.position.x);
        // The three-line adds 5 more, making 105, which passes the target.
        levelEnd.AddScore(3);
        Player.Frame();
        return levelEnd;
    }

    [Fact]
    public void PassingTheTargetShowsTheWinPanelSavesAndStopsTime()
    {
        // Winning freezes time, raises the saved level to 1 and stores 105 as the score.
        Win();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Game"));
        Assert.Equal(105, PlayerPrefs.GetInt("GamecurrentScore"));
        // The panel still moves to x 0 and fades in while timeScale is 0, so its animation does
        // not depend on scaled time. The score bar is full.
        Player.Run(1.5f);

        Assert.Equal(0f, GameObject.Find("/Game/WinMenu").transform.position.x);
        Assert.Equal(0.7f, Find<tk2dSprite>("/Game/WinMenu/Background").color.a);
        Assert.Equal(1f, Find<tk2dTextMesh>("/Game/WinMenu/Title").color.a);
        Assert.Equal("105", Find<tk2dTextMesh>("/Game/WinMenu/CurrentScore").text);
        Assert.Equal("105", Find<tk2dTextMesh>("/Game/WinMenu/TotalScore").text);
        Assert.Equal(1f, Find<tk2dClippedSprite>("/Game/ScoreBar").clipTopRight.x);
    }

    /// <summary>
    /// Next keeps level 1 and carries the score of 105 into the new level. Retry sets the level
    /// back to 0 with score "0". Menu keeps level 1, and null skips the score check because the
    /// menu has no score text.
    /// </summary>
    [Theory]
    [InlineData("Next", "Game", 1, "105")]
    [InlineData("Retry", "Game", 0, "0")]
    [InlineData("Menu", "Menu", 1, null)]
    public void AfterALevelEachButtonRestartsTimeAndLoadsItsScene(string button, string scene, int level, string score)
    {
        Win();
        GameObject game = GameObject.Find("/Game");

        Host.Click("/Game/WinMenu/" + button);
        // Time is restored on the click itself, before the new scene loads. By 1.2 s the old /Game
        // object is gone.
        Assert.Equal(1f, Time.timeScale);
        Player.Run(1.2f);

        Assert.True(game == null);
        Assert.Equal(scene, Scenes.loaded);
        Assert.Equal(level, PlayerPrefs.GetInt("Game"));
        if (score != null)
        {
            Assert.Equal(score, Score);
        }
    }

    [Fact]
    public void PauseAndEscapeFreezeTimeBehindThePanelAndBackOrEscapeResume()
    {
        Play();
        Transform panel = GameObject.Find("/Game/PauseMenu").transform;

        // After 1 s the pause panel is at x 0 and time is frozen. Escape then resumes and moves
        // the panel back to 1400 at once. A second Escape pauses again, and Back resumes.
        Host.Click("/Game/Pause");
        Player.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, panel.position.x);
        Assert.Equal(0.7f, Find<tk2dSprite>("/Game/PauseMenu/Background").color.a);
        Assert.Equal(1f, Find<tk2dTextMesh>("/Game/PauseMenu/Title").color.a);

        Key();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1400f, panel.position.x);

        Key();
        Assert.Equal(0f, Time.timeScale);
        Host.Click("/Game/PauseMenu/Back");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1400f, panel.position.x);
    }
}

public class MenuTests : GameTest
{
    [Fact]
    public void TheLevelTextShowsTheSavedLevel()
    {
        // The menu shows the level saved in prefs when it loads.
        PlayerPrefs.SetInt("Game", 4);
        Player.Run(3f);

        Assert.Equal("4", Find<tk2dTextMesh>("/Menu/LevelsPassed").text);
    }

    [Fact]
    public void LanguageFlipsToKoreanAndBack()
    {
        Player.Run(3f);
        // Clicking Language stores 1 and translates the labels, including the quit question. The
        // toggle reads off while Korean is shown, and a second click restores English with the
        // toggle on.
        Host.Click("/Menu/Language");
        Player.Run(1.5f);

        Assert.Equal(1, PlayerPrefs.GetInt("language"));
        Assert.Equal(Localization.languages["Play"], Find<tk2dTextMesh>("/Menu/Play/Label").text);
        Assert.Equal(Localization.languages["Are you sure\nyou want to\nquit?"], Find<tk2dTextMesh>("/Menu/QuitPanel/Question").text);
        Assert.False(Find<tk2dUIToggleButton>("/Menu/Language").IsOn);

        Host.Click("/Menu/Language");
        Player.Run(1.5f);
        Assert.Equal(0, PlayerPrefs.GetInt("language"));
        Assert.Equal("Play", Find<tk2dTextMesh>("/Menu/Play/Label").text);
        Assert.True(Find<tk2dUIToggleButton>("/Menu/Language").IsOn);
    }

    [Fact]
    public void AMissingTranslationKeepsItsTextAndLogsAnError()
    {
        PlayerPrefs.SetInt("language", 1);
        // The label is built inactive, so the language component's activation work runs only
        // inside the captured SetActive(true).
        var label = new GameObject("Label");
        label.SetActive(false);
        label.AddComponent<tk2dTextMesh>().text = "Nope";
        label.AddComponent<ChangeTextLanguage>();

        string[] output = HelperTests.Output(() => label.SetActive(true));

        // A key missing from the table logs exactly one error line and leaves the text unchanged.
        Assert.Equal(new[] { "Error: Key not found: Nope" }, output);
        Assert.Equal("Nope", label.GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void SoundFlipsTheAudioFlagsAndTheNextMenuRestoresIt()
    {
        Player.Run(3f);
        // Turning sound off clears both the sound and music flags and saves soundDisabled = 1.
        Host.Click("/Menu/Sound");

        Assert.False(Find<tk2dUIToggleButton>("/Menu/Sound").IsOn);
        Assert.False(DalrilinAudio.Sound);
        Assert.False(DalrilinAudio.Music);
        Assert.Equal(1, PlayerPrefs.GetInt("soundDisabled"));
        // Reloading the menu must restore the off state from prefs. The next click turns sound
        // back on and saves 0.
        Main.Load("Menu");
        Player.Run(1.5f);
        Assert.False(Find<tk2dUIToggleButton>("/Menu/Sound").IsOn);
        Assert.False(DalrilinAudio.Sound);

        Host.Click("/Menu/Sound");
        Assert.True(DalrilinAudio.Sound);
        Assert.Equal(0, PlayerPrefs.GetInt("soundDisabled"));
    }

    [Fact]
    public void HelpFadesItsPanelInAndBackHidesItAndResumesTime()
    {
        Player.Run(3f);
        Transform panel = GameObject.Find("/Menu/HelpPanel").transform;

        Host.Click("/Menu/Help");
        // Time is frozen by hand after the click, so the panel must still move and fade in. Back
        // puts the panel back at 1400 and sets timeScale to 1.
        Time.timeScale = 0f;
        Player.Run(1f);
        Assert.Equal(0f, panel.position.x);
        Assert.Equal(0.7f, Find<tk2dSprite>("/Menu/HelpPanel/Background").color.a);
        Assert.Equal(1f, Find<tk2dTextMesh>("/Menu/HelpPanel/Title").color.a);

        Host.Click("/Menu/HelpPanel/Back");
        Assert.Equal(1400f, panel.position.x);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EscapeTogglesTheQuitPanelNoHidesItAndYesQuits()
    {
        Player.Run(3f);
        Transform panel = GameObject.Find("/Menu/QuitPanel").transform;

        // Each Escape toggles the quit panel between y 0 and −1800. No hides it without quitting;
        // Yes quits after a second.
        Key();
        Player.Run(0.5f);
        Assert.Equal(0f, panel.position.y);
        Key();
        Player.Run(0.5f);
        Assert.Equal(-1800f, panel.position.y);
        Key();
        Player.Run(0.5f);
        Host.Click("/Menu/QuitPanel/No");
        Player.Run(0.5f);
        Assert.Equal(-1800f, panel.position.y);
        Assert.False(Player.quit);

        Key();
        Player.Run(0.5f);
        Host.Click("/Menu/QuitPanel/Yes");
        Player.Run(1f);
        Assert.True(Player.quit);
    }

    [Fact]
    public void EscapeButtonsQuitFromTheMenuAndLoadItFromALevel()
    {
        Player.Run(3f);
        GameObject menu = GameObject.Find("/Menu");
        // The level escape component on a new object loads the menu, so the old menu object is
        // destroyed and a new one exists. The menu escape component quits instead.
        new GameObject("Escape").AddComponent<LevelLoadEscapeButton>();
        Key();
        Player.Run(1f);
        Assert.True(menu == null);
        Assert.NotNull(GameObject.Find("/Menu"));

        new GameObject("Escape").AddComponent<MenuEscapeButton>();
        Key();
        Player.Run(1f);
        Assert.True(Player.quit);
    }
}
