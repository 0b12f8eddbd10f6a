/*
 * Checks the title scene as Boot builds it: the birds' flight and wrap, the credit line typed
 * letter by letter, Space to start, the close button, the falling decoration and the music kept
 * into the game scene.
 */
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
    [Fact]
    public void BirdsFlyAndWrap()
    {
        // 60 frames move each bird 4 units toward the centre; after 351 in all each is back near
        // its starting side, so it has wrapped.
        Run("60");
        Assert.Equal(7, Find("bird0").transform.position.x, 0.01);
        Assert.Equal(-7, Find("bird1").transform.position.x, 0.01);
        Run("291");
        Vector3 left = Find("bird0").transform.position, right = Find("bird1").transform.position;
        Assert.InRange(left.x, 11.5f, 12f);
        Assert.InRange(left.y, -3f, 4f);
        Assert.InRange(right.x, -12.35f, -11.5f);
    }

    [Fact]
    public void CreditLineTypes()
    {
        Run("1");
        Assert.Equal("D", Text("dev"));
        Run("6");
        Assert.Equal("DE", Text("dev"));
        Run("250");
        Assert.Equal("DEVELOPED BY - ALEX J DOE", Text("dev"));
    }

    [Fact]
    public void SpaceStartsTheGame()
    {
        Run("1 Space");
        Assert.NotNull(Player);
        Assert.Null(Find("bird0"));
    }

    [Fact]
    public void CloseButtonQuits()
    {
        Run("click close");
        Assert.True(Application.quit);
    }

    [Fact]
    public void DecorationFallsAndLoops()
    {
        Run("60");
        Assert.Equal(3.5, Find("decoration").transform.position.y, 0.01);
        // 199 frames in all bring the decoration back exactly to its start.
        Run("139");
        Assert.Equal(new Vector3(3, 7.5f, 0), Find("decoration").transform.position);
    }

    [Fact]
    public void MusicSurvivesTheGameScene()
    {
        Game();
        Assert.NotNull(Find("music"));
        Assert.NotNull(Player);
    }
}
