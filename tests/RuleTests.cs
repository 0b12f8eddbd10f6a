/*
 * Checks edge rules of the game scene: lives stay at three, a miss after game over drops lives
 * without starting game over again, jumps are 0.6 s apart, R is ignored while the player lives,
 * and a bomb reaching the base is just removed.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    public RuleTests() => Game();

    [Fact]
    public void LivesNeverGoAboveThree()
    {
        Place(Spawn("mushroom"), 0, -2.2f);
        Run("1");
        Assert.Equal(3, Player.lifeleft());
    }

    [Fact]
    public void AMissAfterGameOverEndsNothingTwice()
    {
        var late = Spawn("apple");
        var player = Player;
        Miss();
        Run("44");
        Assert.Null(Find("over"));
        Place(late, 5, -3.3f);
        Run("1");
        Assert.Equal(-1, player.lifeleft());
        Assert.Null(Find("over"));
    }

    [Fact]
    public void ASecondJumpWaitsSixTenths()
    {
        Run("1 Space");
        Run("30");
        // 31 frames, about 0.52 s, after the first jump are too soon; 62 frames, about 1.03 s, are
        // enough.
        Run("1 Space");
        Assert.Equal(1, Count("sound: jump"));
        Run("30");
        Run("1 Space");
        Assert.Equal(2, Count("sound: jump"));
    }

    [Fact]
    public void RDoesNothingWhileThePlayerLives()
    {
        var player = Player;
        Run("1 R");
        Assert.Same(player, Player);
    }

    [Fact]
    public void ABombThatMissedIsRemovedAtTheBase()
    {
        var bomb = Spawn("bomb");
        Place(bomb, 5, -3.3f);
        Run("1");
        Assert.True(bomb == null);
        Assert.NotNull(Player);
        Assert.Equal(0, Count("sound: explosion"));
    }
}
