/*
 * Checks that FileWriterReader gives back a saved value as text and null for a missing file, and
 * that ScoreBord.ReadRecord turns a missing file into 0.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RecordFileTests
{
    [Fact]
    public void SaveThenLoadGivesTheValueBackAndAMissingFileReadsAsZero()
    {
        File.Delete(ScoreBord.FILE_NAME_NORMAL);
        File.Delete(ScoreBord.FILE_NAME_CHALLENGE);
        Assert.Null(FileWriterReader.Load(ScoreBord.FILE_NAME_NORMAL));

        FileWriterReader.Save(ScoreBord.FILE_NAME_CHALLENGE, 7);
        Assert.Equal("7", FileWriterReader.Load(ScoreBord.FILE_NAME_CHALLENGE));

        ScoreBord.record = -1;
        ScoreBord.challengeRecord = -1;
        ScoreBord.ReadRecord();
        Assert.Equal(0, ScoreBord.record);
        Assert.Equal(7, ScoreBord.challengeRecord);
        File.Delete(ScoreBord.FILE_NAME_CHALLENGE);
    }
}
