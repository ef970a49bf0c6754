/*
 * Each test loads a scene through Engine, advances play with Engine.Run, Engine.KeyUp or
 * Engine.Swipe, and then checks game objects, the static state of GameManager and User, and
 * PlayerPrefs. Play, Pick and Win are the shared setup steps. Play opens a level with its tips
 * switched off, Pick drops a power-up on the snake, and Win brings a level to its winning score.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using Assets.Scripts.mde;
using Assets.Scripts.ui;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// One test a job of the game, played in frames through the example host's scenes. The engine is
/// one world, so the tests run one at a time, each from cleared PlayerPrefs and a fixed seed.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this reset runs before every test. The time
    /// scale is set back to 1 because the win panel, pause and tips leave it at 0. The snake choice
    /// is set back to 0 because the level test changes it to 1.
    /// </summary>
    public JobTests()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Random.InitState(1);
        Time.timeScale = 1;
        GameManager.selectedSnakMan = 0;
    }

    /// <summary>
    /// Gathers every component of type T on every active object, so an object with two such
    /// components counts twice.
    /// </summary>
    private static T[] All<T>() where T : Component
    {
        return Engine.Active.SelectMany(o => o.GetComponents<T>()).ToArray();
    }

    /// <summary>
    /// Returns the first match, or null when none exists; the rating test relies on that null.
    /// </summary>
    private static T One<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// Gives the board cell as (x, y), while GameManager.Board is indexed [y, x], as the checks
    /// below use it.
    /// </summary>
    private static (int, int) Cell(Component thing)
    {
        return Program.Cell(thing.transform.position);
    }

    /// <summary>
    /// A level played past its tips; with holdGhosts the ghosts stand on their start cells.
    /// </summary>
    private static Player Play(int level, bool holdGhosts = true, bool tutorialSeen = true)
    {
        // Only the tutorial test passes false here, so it can see the first tips.
        if (tutorialSeen)
            PlayerPrefs.SetInt("SkipTutorial", 1);
        // These flags hide the power-up and gold tips; the tests that check those tips set them
        // back to 0 after Play.
        PlayerPrefs.SetInt("SkipPowerUp", 1);
        PlayerPrefs.SetInt("SkipGoldDot", 1);
        Engine.Load("Level" + level);
        // While this is true, the ghosts stay on their start cells, as the level test asserts.
        GameManager.IsRoundOver = holdGhosts;
        return One<Player>();
    }

    private static void Pick(string powerUp, Player player)
    {
        // The prefab is placed on the snake's own position, so the next step collides with it at
        // once.
        Object.Instantiate(Resources.Load("Prefabs/PowerUps/" + powerUp), player.transform.position, new Quaternion());
        Engine.Run(0.02f);
    }

    /// <summary>
    /// The score is set one point short of the goal. The 0.02 s step then eats the dot on the start
    /// cell (6, 10), which the dot test shows is worth 1, and so the goal is reached.
    /// </summary>
    private static void Win()
    {
        Play(1);
        User.Score = GameManager.PointsToWin - 1;
        Engine.Run(0.02f);
    }

    [Fact]
    public void SplashLoadsTheMenuAfterOneAndAHalfSeconds()
    {
        Engine.Load("Splash");
        Engine.Run(1.4f);
        Assert.Equal("Splash", Engine.Scene);
        Engine.Run(0.2f);
        Assert.Equal("Menu", Engine.Scene);
    }

    [Fact]
    public void EachLevelStartsWithItsBoardDotsGhostsAndThreeHearts()
    {
        // Choosing snake 1 checks that the level turns on the chosen snake and hides snake 0.
        GameManager.selectedSnakMan = 1;
        for (var n = 1; n <= 10; n++)
        {
            // Each LevelN type holds its Board, PosX, PosY and PointsToWin as static fields, read
            // here by reflection.
            var level = typeof(GameManager).Assembly.GetType("Assets.Scripts.Levels.Level" + n);
            var board = (int[,]) level.GetField("Board").GetValue(null);
            int Setting(string name) => (int) level.GetField(name).GetValue(null);
            var player = Play(n);
            var snakes = One<GameManager>().snackMans;
            Assert.False(snakes[0].activeSelf);
            Assert.Same(snakes[1], player.gameObject);
            Assert.Equal(board, GameManager.Board);
            Assert.Equal((Setting("PosX"), Setting("PosY")), Cell(player));
            Assert.Equal(Setting("PointsToWin"), GameManager.PointsToWin);
            // Every 0 cell of the board is expected to hold exactly one dot.
            Assert.Equal(board.Cast<int>().Count(c => c == 0), All<Dot>().Length);
            // Ghosts and hearts are checked only after one 0.02 s step.
            Engine.Run(0.02f);
            Assert.Equal(4, All<Ghost>().Length);
            Assert.All(All<Ghost>(), g => Assert.Equal(((int) g.StartPosition.x, (int) g.StartPosition.y), Cell(g)));
            Assert.Equal(3, One<UIManager>().HealthSprites.Count(h => h.activeSelf));
        }
    }

    [Fact]
    public void SteeringTurnsOnlyIntoOpenCellsOneStepPerHalfSecond()
    {
        var player = Play(1);
        // A turn into a wall cell is not taken.
        Engine.KeyUp(KeyCode.S); // (6, 11) is a wall: the snake keeps going left
        Engine.Run(1.8f);
        Assert.Equal((5, 10), Cell(player));
        // Turning down from (5, 10) leads to (5, 11), so y grows downward on the board. The first
        // body part then trails on the cell the head has just left.
        Engine.KeyUp(KeyCode.DownArrow);
        Engine.Run(0.5f);
        Assert.Equal((5, 11), Cell(player));
        Assert.Equal((5, 10), Cell(player.bodyParts[0].transform));
        Engine.Run(5); // (5, 14) is a wall
        Assert.Equal((5, 13), Cell(player));
        // The swipe moves 300 px right and 20 px up, so the larger sideways part turns the snake
        // right, from x 5 to x 6.
        Engine.Swipe(new Vector2(300, 500), new Vector2(600, 520));
        Engine.Run(0.5f);
        Assert.Equal((6, 13), Cell(player));
    }

    [Fact]
    public void EatingADotScoresGrowsTheSnakeAndTheDotComesBack()
    {
        var player = Play(1);
        // The dot sound is found by its tag, so the test does not depend on which object plays it.
        var sound = GameObject.FindGameObjectWithTag("DotSound").GetComponent<AudioSource>();
        var start = All<Dot>().Single(d => Cell(d) == (6, 10));
        Assert.False(sound.isPlaying);
        // The first step eats the dot on the start cell, which is worth one point.
        Engine.Run(0.02f);
        Assert.Equal(1, User.Score);
        Assert.True(sound.isPlaying);
        Engine.Run(3.4f); // four more dots on the way left
        Assert.Equal(5, User.Score);
        Assert.True(player.bodyParts[1].activeSelf);
        Assert.False(player.bodyParts[2].activeSelf);
        // An eaten dot is hidden by turning off its renderer, and the same object is shown again
        // later.
        Assert.False(start.GetComponent<SpriteRenderer>().enabled);
        Engine.Run(7);
        Assert.True(start.GetComponent<SpriteRenderer>().enabled);

        // The music is muted before a level loads; the test expects that level's dot sound to
        // start muted too.
        var music = One<SoundManager>().GetComponent<AudioSource>();
        music.mute = true;
        Play(1);
        music.mute = false;
        Assert.True(GameObject.FindGameObjectWithTag("DotSound").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void ReachingPointsToWinShowsTheWinPanelAndKeepsScoreAndLevel()
    {
        Win();
        Assert.True(One<UIManager>().WinPanel.activeSelf);
        // The win panel pauses play by setting the time scale to 0.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        // Score0 holds the points of level 1, so each level's points are kept under its own index.
        Assert.Equal(Assets.Scripts.Levels.Level1.PointsToWin, PlayerPrefs.GetInt("Score0"));
    }

    [Fact]
    public void ContinuingAfterAWinCountsExtraScoreKeptWhenTheGameEnds()
    {
        Win();
        One<UIManager>().OnContinueClick();
        Assert.False(One<UIManager>().WinPanel.activeSelf);
        // After Continue, the snake keeps eating, but the points go to ExtraScore while Score
        // stays at the goal.
        Engine.Run(2.3f);
        Assert.Equal(Assets.Scripts.Levels.Level1.PointsToWin, User.Score);
        Assert.True(User.ExtraScore > 0);
        GameManager.GameOver();
        // Game over stores the extra score under ExtraScore0, next to Score0.
        Assert.Equal(User.ExtraScore, PlayerPrefs.GetInt("ExtraScore0"));
    }

    [Fact]
    public void GoldenDotsComeEveryFifteenSecondsFourAtMostAndPayGoldKeptAtOnce()
    {
        var player = Play(1);
        Engine.Run(0.02f);
        var first = All<Dot>().Single(d => d.IsGolden);
        // The golden dot lies on an open cell, and never on the start cell the snake begins on.
        Assert.Equal(0, GameManager.Board[Cell(first).Item2, Cell(first).Item1]);
        Assert.NotEqual((6, 10), Cell(first));
        Engine.Run(15.1f);
        // The snake may eat golden dots on its way, so those on the board are added to the gold
        // already earned. 15.1 s after the first dot this sum is 2, and after 60 s more it is only
        // 4, the cap.
        Assert.Equal(2, All<Dot>().Count(d => d.IsGolden) + User.GoldenScore);
        Engine.Run(60);
        Assert.Equal(4, All<Dot>().Count(d => d.IsGolden) + User.GoldenScore);

        PlayerPrefs.SetInt("SkipGoldDot", 0);
        var gold = User.GoldenScore;
        var golden = All<Dot>().First(d => d.IsGolden);
        // Moving the dot onto the snake forces it to be eaten on the next step.
        golden.transform.position = player.transform.position;
        Engine.Run(0.02f);
        // Unity's bool conversion of an object is false once the object has been destroyed.
        Assert.False(golden);
        // The gold is written to PlayerPrefs as soon as the dot is eaten, not at the end of the
        // level.
        Assert.Equal(gold + 1, PlayerPrefs.GetInt("Gold"));
        var tutorial = One<Tutorial>();
        Assert.True(tutorial.tips[4].activeSelf);
        Assert.Equal(0, Time.timeScale);
        tutorial.GoldTip();
        Assert.False(tutorial.tips[4].activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PowerUpsFlickerAwayAndApplyWhenPickedUp()
    {
        var player = Play(1);
        Engine.Run(0.02f);
        // One power-up is on the board after the first step.
        var first = All<PowerUp>().Single();
        var cell = Cell(first);
        Assert.Equal(0, GameManager.Board[cell.Item2, cell.Item1]);

        PlayerPrefs.SetInt("SkipPowerUp", 0);
        Pick("fastPowerUp", player);
        var ui = One<UIManager>();
        var tutorial = One<Tutorial>();
        // Fast doubles the speed multiplier, and its tip, number 3, pauses play until PowerUpTip
        // is called.
        Assert.Equal(2, player.speedMultiplier);
        Assert.Equal("Fast", ui.PowerUpText.text);
        Assert.True(tutorial.tips[3].activeSelf);
        Assert.Equal(0, Time.timeScale);
        tutorial.PowerUpTip();
        Assert.Equal(1, Time.timeScale);
        Engine.Run(1.1f);
        Assert.Equal("3s", ui.PowerUpTimers[0].GetComponentInChildren<Text>().text);

        Pick("extraLifePowerUp", player);
        // Starting from 3 hearts, the first extra life gives 4 and the second leaves 4.
        Pick("extraLifePowerUp", player); // hearts stop at 4
        Assert.Equal(4, User.Health);
        Assert.True(ui.HealthSprites[3].activeSelf);

        // The first power-up is still present 12.5 s later and gone 24.5 s later.
        Engine.Run(12.5f);
        Assert.True(first);
        Engine.Run(12);
        Assert.False(first);
        // The private free-cell board for power-ups is read by reflection to check that the cell
        // is released.
        var free = (int[,]) typeof(GameManager).GetField("_boardForPU", BindingFlags.NonPublic | BindingFlags.Static)
            .GetValue(null);
        Assert.Equal(0, free[cell.Item2, cell.Item1]); // its cell is free for the next drops

        One<UIManager>().OnContinueClick(); // played on as after a win
        var kinds = new HashSet<PowerUps>();
        // 40 rounds of 10 s each give 400 s of play. Only power-ups whose cell has a non-negative
        // x are counted.
        for (var n = 0; n < 40; n++, Engine.Run(10))
            kinds.UnionWith(All<PowerUp>().Where(p => Cell(p).Item1 >= 0).Select(p => p.PowerUps));
        Assert.Equal(7, kinds.Count); // every kind comes on the board, extra life too
    }

    [Fact]
    public void AGhostCostsAHeartAndSendsAllBackButArmorSendsOnlyItBack()
    {
        // The ghosts are free to move here, so after 10 s at least one has left its start cell.
        var player = Play(1, false);
        Engine.Run(10);
        var ghosts = All<Ghost>();
        Assert.All(ghosts, g => Assert.Equal(0, GameManager.Board[Cell(g).Item2, Cell(g).Item1]));
        Assert.Contains(ghosts, g => Cell(g) != ((int) g.StartPosition.x, (int) g.StartPosition.y));

        var hearts = User.Health;
        var ghost = ghosts.First(g => Cell(g) != ((int) g.StartPosition.x, (int) g.StartPosition.y));
        var ghostStart = ((int) ghost.StartPosition.x, (int) ghost.StartPosition.y);
        // Freezing the ghosts first makes the teleported ghost hit the snake on the next step.
        GameManager.IsRoundOver = true;
        ghost.transform.position = player.transform.position;
        Engine.Run(0.02f);
        Assert.Equal(hearts - 1, User.Health);
        Assert.False(One<UIManager>().HealthSprites[hearts - 1].activeSelf);
        // Being hit sends both the snake and the ghost back to their start cells.
        Assert.Equal((6, 10), Cell(player));
        Assert.Equal(ghostStart, Cell(ghost));

        Engine.Run(2);
        GameManager.IsRoundOver = true;
        // With armor on, a hit costs no heart, but the ghost is still sent back.
        GameManager.ApplyPowerUps(PowerUps.Armor);
        ghost.transform.position = player.transform.position;
        Engine.Run(0.02f);
        Assert.Equal(hearts - 1, User.Health);
        Assert.Equal(ghostStart, Cell(ghost));

        // A zero timer ends the armor. With one heart left, the next hit ends the game.
        player.armorTimer = 0;
        User.Health = 1;
        Engine.Run(0.02f);
        ghost.transform.position = player.transform.position;
        Engine.Run(0.3f);
        Assert.True(GameManager.IsGameOver);
        Assert.True(One<UIManager>().GameOverPanel.activeSelf);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        var player = Play(1);
        Engine.Run(1.8f);
        // Pause reuses the game-over panel, and the snake does not move while it is shown.
        Engine.KeyUp(KeyCode.Escape);
        Engine.Run(0.02f);
        var panel = One<UIManager>().GameOverPanel;
        var cell = Cell(player);
        Assert.True(panel.activeSelf);
        Engine.Run(2);
        Assert.Equal(cell, Cell(player));
        Engine.KeyUp(KeyCode.Escape);
        Engine.Run(1);
        Assert.False(panel.activeSelf);
        Assert.NotEqual(cell, Cell(player));
    }

    [Fact]
    public void TheTutorialShowsItsTipsInTurnOnlyOnce()
    {
        // This is the only test that leaves the tutorial unseen.
        Play(1, true, false);
        Engine.Run(0.02f);
        var tutorial = One<Tutorial>();
        Assert.True(tutorial.tips[0].activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Each NextTip shows the next tip about 7 s later: tip 1 is not shown at 6.9 s but is
        // shown at 7.1 s.
        tutorial.NextTip();
        Engine.Run(6.9f);
        Assert.False(tutorial.tips[1].activeSelf);
        Engine.Run(0.2f);
        Assert.True(tutorial.tips[1].activeSelf);
        tutorial.NextTip();
        Engine.Run(7.1f);
        Assert.True(tutorial.tips[2].activeSelf);
        // The last tip resumes play. After a reload, no tip is shown, because the tutorial is kept
        // as seen.
        tutorial.LastTip();
        Assert.Equal(1, Time.timeScale);

        Engine.Load("Level1");
        Engine.Run(0.02f);
        Assert.DoesNotContain(One<Tutorial>().tips, t => t.activeSelf);
    }

    [Fact]
    public void ABoughtPowerUpIsSpentAndAppliedWhileAnyIsLeft()
    {
        PlayerPrefs.SetInt("ArmorCount", 1);
        var player = Play(1);
        var ui = One<UIManager>();
        // The click spends one stored armor and starts a 15 s armor timer.
        ui.OnArmorClick();
        Assert.Equal(15, player.armorTimer);
        Assert.Equal("Armor", ui.PowerUpText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("ArmorCount"));
        Engine.Run(1);
        // With no armor left, the click does not restart the timer, so after 1 s it stays below
        // 15.
        ui.OnArmorClick();
        Assert.True(player.armorTimer < 15);
    }

    [Fact]
    public void TheStoreSellsPowerUpsForGoldAndShowsTheKeptCounts()
    {
        PlayerPrefs.SetInt("Gold", 120);
        PlayerPrefs.SetInt("FastCount", 2);
        Engine.Load("Menu");
        Engine.Run(0.02f);
        var store = One<Store>();
        Assert.Equal("2", store.fastText.text);
        // Armor costs 75 gold: 120 − 75 = 45. User.GoldenScore reads the same kept gold.
        store.BuyArmor();
        Assert.Equal(45, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("ArmorCount"));
        store.BuySuper(); // too little gold
        Assert.Equal(45, User.GoldenScore);
        Assert.Equal(0, PlayerPrefs.GetInt("SuperCount"));
    }

    [Fact]
    public void InAppPurchasesGrantNothingUnpaidAndAPaidOneOnce()
    {
        Ads.adsRemoved = false;
        Engine.Load("Menu");
        Engine.Run(0.02f);
        var store = One<Store>();
        // The Buy methods only start a purchase. Nothing is granted until StoreInventory gives the
        // item, even after 2.1 s.
        store.BuyGold(1000);
        store.BuyRemoveAds();
        store.BuyUnlockAllLevels();
        Engine.Run(2.1f);
        Assert.Equal(0, User.GoldenScore);
        Assert.False(Ads.adsRemoved);
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));

        StoreInventory.GiveItem(GoldAssets.ONETHOUSAND_PACK.ItemId, 1);
        StoreInventory.GiveItem("remove_ads", 1);
        StoreInventory.GiveItem("unlock_all_levels", 1);
        // Once each item is given, the store grants 1000 gold, removes ads and unlocks up to level
        // 10.
        Engine.Run(4.1f);
        Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
        Assert.True(Ads.adsRemoved);
        Assert.Equal(10, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void RatingPaysFiveHundredGoldOnceAndNoHidesThePromptUntilTheMenuLoads()
    {
        Engine.Load("Menu");
        Engine.Run(0.02f);
        // No removes the prompt only for this load; it comes back when the menu loads again.
        One<RateGame>().No();
        Assert.Null(One<RateGame>());
        Engine.Load("Menu");
        Engine.Run(0.02f);
        // Yes pays 500 gold, and after that the prompt is not created on later menu loads.
        One<RateGame>().Yes();
        Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
        Engine.Load("Menu");
        Engine.Run(0.02f);
        Assert.Null(One<RateGame>());
    }

    [Fact]
    public void TheVideoButtonWaitsForAnAdAndAWatchedVideoPays25Gold()
    {
        Engine.Load("Menu");
        var button = One<RewardedVideo>().GetComponent<Button>();
        // The button turns interactable between 2.9 s and 3.2 s after the menu loads.
        Engine.Run(2.9f);
        Assert.False(button.interactable);
        Engine.Run(0.3f);
        Assert.True(button.interactable);
        One<RewardedVideo>().ShowRewardedVideo();
        Assert.Equal(25, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void TheMenuShowsTheSumOfTheKeptScores()
    {
        PlayerPrefs.SetInt("Score0", 20);
        PlayerPrefs.SetInt("Score3", 35);
        PlayerPrefs.SetInt("ExtraScore0", 4);
        Engine.Load("Menu");
        Engine.Run(0.02f);
        // The menu total is 20 + 35 + 4 = 59, so extra scores are added to the per-level scores.
        Assert.Equal("Score: 59", One<ScoreManager>().scoreText.text);
    }

    [Fact]
    public void OneSoundManagerLivesOnAcrossSceneLoads()
    {
        Engine.Load("Menu");
        var music = One<SoundManager>();
        Engine.Load("Level1");
        Engine.Load("Menu");
        // After loading a level and then the menu again, only the first SoundManager is left.
        Assert.Same(music, All<SoundManager>().Single());
    }
}
