/*
 * Sets a score directly through ScoreCounter, loads Result, and follows the counted number, the
 * record file, the rank and push texts, and the click back to Title. The tests expect a score
 * above the stored record to be saved and ranked, an equal score to be neither, and a click to
 * jump the count to its end.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ResultTests
{
    [Theory]
    [InlineData(0, ScoreBord.FILE_NAME_NORMAL, "NormalRecord")]
    [InlineData(1, ScoreBord.FILE_NAME_CHALLENGE, "ChallengeRecord")]
    public void ANewRecordIsCountedUpSavedRankedAndShownOnTheTitle(int mode, string file, string record)
    {
        Play.Title();
        Modes.mode = mode;
        ScoreCounter.InitScore();
        for (int i = 0; i < 3; i++)
        {
            ScoreCounter.AddScore();
        }
        Scene.Load("Result");
        // At 96 frames the count still shows 0 and shows 1 a step later, and nothing is saved
        // until counting ends.
        Play.Seconds(1.6f);
        Assert.Equal("0", Play.Text("NoText").text);
        Play.Seconds(0.3f);
        Assert.Equal("1", Play.Text("NoText").text);
        Assert.False(File.Exists(file));

        Play.Seconds(1);
        Assert.Equal("3", Play.Text("NoText").text);
        Assert.Equal("3", File.ReadAllText(file).Trim());
        Assert.Equal(1f, Play.Text("RankText").color.a);
        Assert.True(Play.Text("PushText").color.a > 0);

        Play.Mouse(0.5f, 0.5f, true);
        Play.Mouse(0.5f, 0.5f, false);
        Play.Seconds(0.6f);
        Assert.Equal("Title", Scene.name);
        Assert.Equal("3", Play.Text(record).text);
    }

    [Fact]
    public void AScoreNotAboveTheRecordIsNotSavedNorRankedAndAClickJumpsTheCount()
    {
        // The stored record equals the score of 9, so the result must stay unranked and unsaved.
        Play.Title("9");
        Modes.mode = 0;
        ScoreCounter.InitScore();
        for (int i = 0; i < 9; i++)
        {
            ScoreCounter.AddScore();
        }
        Scene.Load("Result");
        Play.Seconds(1.6f);
        Play.Mouse(0.5f, 0.5f, true);
        Play.Mouse(0.5f, 0.5f, false);
        Play.Seconds(0.3f);
        Assert.Equal("9", Play.Text("NoText").text);

        Play.Seconds(1);
        Assert.Equal(0f, Play.Text("RankText").color.a);
        Assert.True(Play.Text("PushText").color.a > 0);
        Assert.Equal(9, ScoreBord.record);
        Assert.Equal("9", File.ReadAllText(ScoreBord.FILE_NAME_NORMAL));
    }
}
