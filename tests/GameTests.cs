/*
 * Drives the game scene with console-style Step lines and checks moving, jumping, spawn timing,
 * catching and missing, lives and hearts, game over, the saved high score, restart and quit. The
 * Play base gives each test a fresh engine and its own PlayerPrefs file, and this constructor then
 * enters the game scene. Sounds and animator triggers are counted as printed output lines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    public GameTests() => Game();

    [Fact]
    public void PlayerMovesBothWays()
    {
        // At 4 units a second, 30 frames of D move 2; 60 frames left move 4 back to -2, and facing
        // left is a 180-degree turn about y, whose quaternion y is sin 90° = 1.
        Run("30 D");
        Assert.Equal(2, Player.transform.position.x, 0.01);
        Run("60 LeftArrow");
        Assert.Equal(-2, Player.transform.position.x, 0.01);
        Assert.Equal(1, Player.transform.rotation.y, 0.01);
    }

    [Fact]
    public void SpaceJumps()
    {
        Run("1 Space");
        Assert.Equal(-1, Player.transform.position.y);
        Assert.Equal(1, Count("sound: jump"));
    }

    [Fact]
    public void SpawnLoopsKeepTimeAndStopWithThePlayer()
    {
        Place(Find("Player"), 50, -2.2f);
        var first = new Dictionary<string, float>();
        var spawned = new HashSet<GameObject>();
        // 36 * 60 frames are 36 seconds with the player moved far off, so nothing is caught; the
        // first time each clone name appears is kept.
        for (int i = 0; i < 36 * 60; i++)
        {
            Run("1");
            foreach (var o in Engine.objects.Where(o => o.name.EndsWith("(Clone)")))
                if (spawned.Add(o)) first.TryAdd(o.name, Time.time);
        }
        int Spawned(string name) => spawned.Count(o => o.name == name);
        Assert.Equal(4, Spawned("apple(Clone)"));
        Assert.Equal(2, Spawned("bomb(Clone)"));
        Assert.Equal(10, first["bomb(Clone)"], 0.1);
        Assert.Equal(1, Spawned("eagle0(Clone)") + Spawned("eagle1(Clone)"));
        Assert.Equal(15, first["eagle0(Clone)"], 0.1);
        Assert.Equal(1, Spawned("mushroom(Clone)"));
        Assert.InRange(first["mushroom(Clone)"], 16, 35.1f);
    }

    [Fact]
    public void CatchingAnAppleScores()
    {
        var apple = Engine.objects.Single(o => o.name == "apple(Clone)");
        Assert.Equal(7.4, apple.transform.position.y, 0.1);
        Place(Find("Player"), apple.transform.position.x, -2.2f);
        // 215 frames are about 3.6 s, enough for the apple to fall from 7.4 onto the player.
        Run("215");
        Assert.Equal("10", Text("score"));
        Assert.Equal(1, Count("sound: coin"));
        Assert.True(apple == null);
    }

    [Fact]
    public void MissingAnAppleCostsAHeart()
    {
        Place(Find("Player"), 50, -2.2f);
        var apple = Engine.objects.Single(o => o.name == "apple(Clone)");
        Run("260");
        Assert.Equal(2, Player.lifeleft());
        Assert.True(apple == null);
        // Find returns null for an inactive object, so the third heart is hidden or gone.
        Assert.NotNull(Find("heart2"));
        Assert.Null(Find("heart3"));
    }

    [Fact]
    public void MushroomGivesALifeBack()
    {
        Miss(1);
        Assert.Equal(2, Player.lifeleft());
        var mushroom = Spawn("mushroom");
        Place(mushroom, 0, -2.2f);
        Run("1");
        Assert.Equal(3, Player.lifeleft());
        Assert.Equal(1, Count("sound: mushroom"));
        Assert.True(mushroom == null);
        Assert.NotNull(Find("heart3"));
    }

    [Fact]
    public void BombEndsTheGameAndExplodesAtTheBase()
    {
        var bomb = Spawn("bomb");
        Place(bomb, 0, -2.2f);
        Run("1");
        Assert.Equal(1, Count("animator: blast"));
        Assert.Null(Player);
        Assert.NotNull(Find("over"));
        // After 30 more frames the bomb has grown to scale 5 and exploded once, yet the clone is
        // still present.
        Run("30");
        Assert.Equal(5, bomb.transform.localScale.x);
        Assert.Equal(1, Count("sound: explosion"));
        Assert.NotNull(Find("bomb(Clone)"));
    }

    [Fact]
    public void EaglesCrossAndCostALife()
    {
        var left = Spawn("eagle", 0);
        var right = Spawn("eagle", 1);
        Assert.Equal(-2.22, left.transform.position.y, 0.01);
        // One frame after Instantiate at the origin each eagle has already been moved to its own
        // side and height.
        Assert.InRange(left.transform.position.x, 10.6f, 10.86f);
        Assert.InRange(right.transform.position.x, -10.86f, -10.6f);
        Run("170");
        Assert.Equal(2, Count("sound: scream"));
        Assert.Equal(1, Player.lifeleft());
        Run("230");
        Assert.True(left == null && right == null);
    }

    [Fact]
    public void GameOverShowsTheScreenAndBlinks()
    {
        Miss();
        Assert.Null(Player);
        foreach (var name in new[] { "quit", "menu", "highscore", "restart", "over" }) Assert.NotNull(Find(name));
        Assert.Null(Find("heart1"));
        // The over label is hidden after 30 frames and shown again after 30 more, a half-second
        // blink.
        Run("30");
        Assert.Null(Find("over"));
        Run("30");
        Assert.NotNull(Find("over"));
    }

    [Fact]
    public void HighScoreIsSavedAndShownNextRun()
    {
        Place(Spawn("apple"), 0, -2.2f);
        Run("1");
        Assert.Equal(10, PlayerPrefs.GetFloat("highscore", 0));
        // Boot resets the engine but not PlayerPrefs.path, so the second game reads the file
        // written in the first.
        Program.Boot();
        Game();
        Miss();
        Assert.Equal("H i g h   S c o r e   -   1  0  ", Text("highscore"));
    }

    [Fact]
    public void RRestartsAfterGameOver()
    {
        Miss();
        Run("1 R");
        Assert.NotNull(Player);
        Assert.Equal(3, Player.lifeleft());
        Assert.Null(Find("over"));
    }

    [Fact]
    public void QuitButtonQuitsAfterGameOver()
    {
        Miss();
        // The quit button can be clicked only because game over has shown it.
        Run("click quit");
        Assert.True(Application.quit);
    }
}
