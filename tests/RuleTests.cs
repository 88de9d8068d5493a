/*
 * These tests fix the numbers the job tests depend on: the least draw that fires, the draw lengths
 * for each damage level, ring points that depend on the target's size, and a ten-place board.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void WeakReleaseFiresNothingAndNoDrawStartsWithoutArrows()
    {
        // An 18-frame draw releases at a fill of 0.18 and fires nothing, while 25 frames does
        // fire, so the threshold lies between them.
        Start("Tutorial", "18 Mouse0", "1");
        Assert.Null(Find("Arrow(Clone)"));
        Assert.Equal("3", Text("ArrowsLeft"));
        Steps("25 Mouse0", "1", "25 Mouse0", "1", "25 Mouse0", "1", "25 Mouse0");
        // With no arrows left, holding the button does not start a draw.
        Assert.Equal(0f, Find("DrawMeter").GetComponent<Image>().fillAmount);
        Steps("1");
        Assert.Equal("0", Text("ArrowsLeft"));
    }

    [Theory]
    [InlineData(40, 1)]
    [InlineData(70, 2)]
    [InlineData(100, 3)]
    public void DrawSetsTheArrowsDamage(int frames, int damage)
    {
        Start("Tutorial", frames + " Mouse0", "1");
        Assert.Equal(damage, Find("Arrow(Clone)").GetComponent<ArrowFlight>().Damage);
    }

    [Theory]
    [InlineData(2f, "Points\n50")]
    [InlineData(4f, "Points\n75")]
    public void RingsScaleWithTheTargetsSize(float size, string points)
    {
        Start("Tutorial");
        // A larger target makes the same centred shot score higher, so the rings grow with its
        // scale.
        Find("Target").transform.localScale = new Vector3(size, size, 0.1f);
        Shoot(100);
        Assert.Equal(points, Text("Points"));
    }

    [Fact]
    public void BoardKeepsTheBestTenAndDropsAnEleventhThatIsLowest()
    {
        Start("Tutorial", "1");
        var board = Find("Scoreboard").GetComponent<ScoreboardUI>();
        for (var score = 10; score <= 110; score += 10)
        {
            // Eleven scores from 10 to 110 leave 10 in eleventh place, which is dropped.
            board.AddScore(score);
        }

        Assert.Equal("1. 110\n2. 100\n3. 90\n4. 80\n5. 70\n", Text("Scores1"));
        Assert.Equal("6. 60\n7. 50\n8. 40\n9. 30\n10. 20\n", Text("Scores2"));
        board.AddScore(5);
        Assert.Equal("6. 60\n7. 50\n8. 40\n9. 30\n10. 20\n", Text("Scores2"));
        // A score of 25 beats 20, takes tenth place and pushes 20 off the board.
        board.AddScore(25);
        Assert.Equal("6. 60\n7. 50\n8. 40\n9. 30\n10. 25\n", Text("Scores2"));
    }
}
