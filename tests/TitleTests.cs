/*
 * Checks the title screen: the records read from files, and the background maze that is rebuilt
 * every three seconds while the click hint blinks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void ShowsTheRecordsAndZeroForAMissingFile()
    {
        Play.Title("5");
        // One more frame lets the record texts fill in.
        Play.Frame();

        Assert.Equal("5", Play.Text("NormalRecord").text);
        Assert.Equal("0", Play.Text("ChallengeRecord").text);
    }

    [Fact]
    public void TheBackgroundMazeIsBuiltAnewEveryThreeSecondsAndTheHintBlinks()
    {
        Play.Title();
        Play.Seconds(1);
        var first = Play.Named("Wall(Clone)");
        Assert.Equal(200, first.Count);
        Assert.Equal(88, Play.Named("KinematicWall(Clone)").Count);
        Assert.Equal(3, Play.WallsAround(Program.Find<Goal>().transform.position));
        float hint = Play.Text("ClickText").color.a;

        Play.Seconds(2.25f);
        // 2.25 s later the first walls are partly shrunk, and 1.5 s after that they are replaced
        // by full-height walls that share no objects with the first set.
        Assert.InRange(first[0].transform.localScale.y, 0.01f, 0.99f);
        Assert.NotEqual(hint, Play.Text("ClickText").color.a);

        Play.Seconds(1.5f);
        var second = Play.Named("Wall(Clone)");
        Assert.Equal(200, second.Count);
        Assert.Empty(second.Intersect(first));
        Assert.Equal(1f, second[0].transform.localScale.y);
        Assert.Equal(3, Play.WallsAround(Program.Find<Goal>().transform.position));
    }
}
