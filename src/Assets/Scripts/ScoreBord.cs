/*
 * Holds the best score for each of the two modes in static fields that outlive scene changes. Each
 * is loaded from its file at most once, and one is written back on request.
 */
using UnityEngine;

public class ScoreBord : MonoBehaviour
{
    public const string FILE_NAME_NORMAL = "data\\score.dat";
    public const string FILE_NAME_CHALLENGE = "data\\challenge.dat";
    /// <summary>
    /// A value of -1 marks a record as unread so that ReadRecord loads it.
    /// </summary>
    public static int record = -1;
    public static int challengeRecord = -1;

    void Start()
    {

    }

    public static void ReadRecord()
    {
        string str = null;
        string str2 = null;
        if(record == -1)
        {
            str = FileWriterReader.Load(FILE_NAME_NORMAL);
            // A null result from FileWriterReader.Load is treated as no saved record and gives 0;
            // a non-numeric string makes int.Parse throw.
            if (str == null)
            {
                record = 0;
            }
            else
            {
                record = int.Parse(str);
            }
        }

        if(challengeRecord == -1)
        {
            str2 = FileWriterReader.Load(FILE_NAME_CHALLENGE);
            if(str2 == null)
            {
                challengeRecord = 0;
            }
            else
            {
                challengeRecord = int.Parse(str2);

            }
        }
    }

    public static void SaveRecord(int mode)
    {
        // Mode 0 writes the normal record; every other mode value writes the challenge record.
        if(mode == 0)
        {
            FileWriterReader.Save(FILE_NAME_NORMAL, record);
        }
        else
        {
            FileWriterReader.Save(FILE_NAME_CHALLENGE, challengeRecord);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
