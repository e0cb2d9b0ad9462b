/*
 * Plays the main game from the title buttons and checks the maze layout, the intro and clock, drag
 * steering with a trailing camera, the goal bonus and rebuild, and the timeout that leads to
 * Result. Each test resets through Play.Game and then moves time only in whole frames at 60 a
 * second. Walls are compared as cells by rounding x and z, and the mouse fractions are chosen so
 * that screen x follows world x and screen y follows world z.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainGameTests
{
    /// <summary>
    /// The counts fit a perfect maze: for size 23 the ring has 4 × 22 = 88 walls, the 441 inner
    /// cells include 121 rooms at odd x and z, and linking 121 rooms as a tree opens 120 of the
    /// other 320 cells, leaving 200; size 31 gives 120 and 616 − 224 = 392.
    /// </summary>
    [Theory]
    [InlineData(false, 23, 88, 200, "120")]
    [InlineData(true, 31, 120, 392, "240")]
    public void AButtonFadesToAPerfectMazeOfItsSize(bool challenge, int size, int fixedWalls, int walls, string time)
    {
        Play.Game(challenge);

        Assert.Equal("MainGame", Scene.name);
        Assert.Equal(time, Play.Text("TimeText").text);
        var edge = Play.Named("KinematicWall(Clone)");
        var inside = Play.Named("Wall").Where(wall => wall.name != "KinematicWall(Clone)").ToList();
        Assert.Equal(fixedWalls, edge.Count);
        Assert.Equal(walls, inside.Count);
        Assert.All(edge, wall => Assert.True(OnEdge(wall.transform.position, size)));
        var closed = new HashSet<(int, int)>(edge.Concat(inside).Select(wall => Cell(wall.transform.position)));
        for (int x = 1; x < size; x += 2)
        {
            for (int z = 1; z < size; z += 2)
            {
                Assert.DoesNotContain((x, z), closed);
            }
        }
        Assert.DoesNotContain(Cell(Play.Ball.transform.position), closed);
        Assert.DoesNotContain(Cell(Program.Find<Goal>().transform.position), closed);
        Assert.Equal(3, Play.WallsAround(Program.Find<Goal>().transform.position));
        Assert.InRange(Cell(Play.Ball.transform.position).Item1, 1, size - 2);

        GameObject ground = Play.Named("Ground(Clone)").Single();
        Assert.Equal(size, ground.transform.localScale.x);
        Assert.Equal(size, ground.transform.localScale.z);
        Transform map = GameObject.FindGameObjectWithTag("MapCamera").transform;
        Assert.Equal((size - 1) / 2f, map.position.x);
        Assert.Equal((size - 1) / 2f, map.position.z);
        Assert.True(map.position.y > 0);
    }

    [Fact]
    public void ASecondPressWhileFadingChangesNothing()
    {
        // The challenge press comes 30 frames into the fade started by the normal press, and 66
        // frames in all must land in the normal game.
        Play.Title();
        TitleScene title = Program.Find<TitleScene>();
        title.NormalButton();
        Play.Seconds(0.5f);
        title.ChallengeButton();
        Play.Seconds(0.6f);

        Assert.Equal("MainGame", Scene.name);
        Assert.Equal(0, Modes.mode);
        Assert.Equal("120", Play.Text("TimeText").text);
    }

    [Fact]
    public void TheIntroCountsDownAndTheTimeRunsOnlyFromStart()
    {
        Play.Game(false);
        var shown = new List<string>();
        // The loop stops at START!! or after 600 frames, and it keeps each intro text once so the
        // order can be compared.
        for (int i = 0; i < 600 && shown.LastOrDefault() != "START!!"; i++)
        {
            string intro = Play.Text("IntroText").text;
            if (intro != shown.LastOrDefault())
            {
                shown.Add(intro);
            }
            if (intro != "START!!")
            {
                Assert.Equal("120", Play.Text("TimeText").text);
            }
            Play.Frame();
        }
        Assert.Equal(new[] { "3", "2", "1", "START!!" }, shown);

        Play.Seconds(1.5f);
        Assert.Equal(0f, Play.Text("IntroText").color.a, 3);
        Assert.Equal("118", Play.Text("TimeText").text);
    }

    [Fact]
    public void ADragPushesTheBallThatWayNoHarderThanAtTheStickReach()
    {
        Play.Game(false);
        Play.Seconds(4.5f);
        Rigidbody body = Play.Ball.GetComponent<Rigidbody>();
        Vector3 start = Play.Ball.transform.position;
        float side = AwayFromTheGoal();
        Play.Mouse(0.5f, 0.5f, true);
        Play.Mouse(0.5f + side * 0.1f, 0.5f, true);
        float atReach = Push(body);
        Play.Mouse(0.5f + side * 0.4f, 0.5f, true);
        // Four times the reach must push the same to four decimals and half the reach must push
        // less, so the push grows up to a tenth of the screen and then stops.
        Assert.Equal(atReach, Push(body), 4);
        Play.Mouse(0.5f + side * 0.05f, 0.5f, true);
        Assert.True(Push(body) < atReach);

        Assert.All(Lines(), line => Assert.Equal(0.5f, line.color.a));
        Play.Mouse(0.5f + side * 0.1f, 0.5f, true);
        // Two seconds of steady pushing away from the goal must reach a speed of 20 and carry the
        // ball over 5 units along x with no change in z.
        Play.Seconds(2);
        Assert.Equal(20f, body.velocity.magnitude, 3);
        Vector3 now = Play.Ball.transform.position;
        Assert.True((now.x - start.x) * side > 5);
        Assert.Equal(start.z, now.z);
        // The main camera trails by at most 0.5 along the push and sits 3 units behind the ball in
        // z.
        Vector3 cam = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
        Assert.InRange((now.x - cam.x) * side, 0, 0.5f);
        Assert.Equal(now.z - 3, cam.z);

        Play.Mouse(0.5f, 0.5f, false);
        Play.Seconds(0.5f);
        Assert.All(Lines(), line => Assert.Equal(0f, line.color.a));
    }

    [Theory]
    [InlineData(false, 20)]
    [InlineData(true, 30)]
    public void ReachingTheGoalCountsOnceAddsTimeAndBuildsANewMaze(bool challenge, int bonus)
    {
        Play.Game(challenge);
        Play.Seconds(4.5f);
        GameObject ball = Play.Ball;
        Goal goal = Program.Find<Goal>();
        // The direction to the goal, cut to a fifth of the screen, becomes the drag.
        Vector3 way = goal.transform.position - ball.transform.position;
        way = way / way.magnitude * 0.2f;
        Play.Mouse(0.5f, 0.5f, true);
        Play.Mouse(0.5f + way.x, 0.5f + way.z, true);
        string time = null;
        // time keeps the clock from the frame before the goal counts, so the bonus is compared
        // exactly; at most 600 frames are tried.
        for (int i = 0; i < 600 && Play.Text("ScoreText").text == "MAZE:0"; i++)
        {
            time = Play.Text("TimeText").text;
            Play.Frame();
        }
        Play.Mouse(0.5f, 0.5f, false);

        Assert.Equal("MAZE:1", Play.Text("ScoreText").text);
        Assert.Equal(int.Parse(time) + bonus, int.Parse(Play.Text("TimeText").text));
        Assert.True(goal.GetComponent<AudioSource>().isPlaying);
        // Repeat entries into the old goal, and into the new one 72 frames later, must not add a
        // second maze.
        Enter(goal, ball);
        Play.Seconds(1.2f);
        Enter(Program.Find<Goal>(), ball);

        Play.Seconds(0.4f);
        Assert.Equal("MAZE:1", Play.Text("ScoreText").text);
        Assert.DoesNotContain(goal.gameObject, Scene.Objects);
        Assert.NotNull(Program.Find<Goal>());
        Vector3 start = ball.transform.position;
        Play.Mouse(0.5f, 0.5f, true);
        Play.Mouse(0.5f, 0.6f, true);
        Play.Seconds(0.2f);
        Play.Mouse(0.5f, 0.5f, false);
        Assert.NotEqual(start, ball.transform.position);
    }

    [Fact]
    public void WhenTheTimeRunsOutTheBallStopsAndResultComes()
    {
        Play.Game(false);
        Play.Seconds(4.5f);
        Play.Mouse(0.5f, 0.5f, true);
        Play.Mouse(0.5f + AwayFromTheGoal() * 0.1f, 0.5f, true);
        Play.Mouse(0.5f, 0.5f, false);
        while (Play.Text("OutroText").color.a == 0)
        {
            Play.Frame();
        }
        Vector3 stopped = Play.Ball.transform.position;
        Play.Seconds(1.2f);

        Assert.Equal("0", Play.Text("TimeText").text);
        Assert.Equal(stopped, Play.Ball.transform.position);
        Play.Seconds(0.4f);
        Assert.Equal("Result", Scene.name);
    }

    //the ball's collider entering the goal's trigger again
    static void Enter(Goal goal, GameObject ball)
    {
        // OnTriggerEnter is non-public, so reflection is used; if it were renamed, GetMethod would
        // give null and Invoke would throw NullReferenceException.
        typeof(Goal).GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(goal, new object[] { ball.GetComponent<Collider>() });
    }

    //the way along x that keeps the ball out of the goal
    static float AwayFromTheGoal()
    {
        // Gives -1 when the goal lies at greater x and 1 otherwise, ties included; callers
        // multiply it into screen x offsets.
        return Program.Find<Goal>().transform.position.x > Play.Ball.transform.position.x ? -1 : 1;
    }

    static float Push(Rigidbody body)
    {
        // The first frame lets the latest mouse setting take hold, and the velocity change over
        // the second frame is the push.
        Play.Frame();
        Vector3 before = body.velocity;
        Play.Frame();
        return (body.velocity - before).magnitude;
    }

    static IEnumerable<Image> Lines()
    {
        return Play.Named("Line(Clone)").Select(line => line.GetComponent<Image>());
    }

    static bool OnEdge(Vector3 pos, int size)
    {
        // The comparison is exact, so edge walls must sit on whole coordinates, e.g. 0 or 22 for
        // size 23.
        return pos.x == 0 || pos.z == 0 || pos.x == size - 1 || pos.z == size - 1;
    }

    static (int, int) Cell(Vector3 pos)
    {
        return ((int)Math.Round(pos.x), (int)Math.Round(pos.z));
    }
}
