/*
 * Helpers that start scenes from a known state, advance the frame loop by frames or seconds, set
 * the simulated mouse, and find objects in the scene for the tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

//plays the example's scenes frame by frame, as the host does
static class Play
{
    public static void Title(string normalRecord = null)
    {
        // Both record files are removed and the static records are set to -1, so each title starts
        // with nothing saved apart from an optional normal record written as given.
        File.Delete(ScoreBord.FILE_NAME_NORMAL);
        File.Delete(ScoreBord.FILE_NAME_CHALLENGE);
        if (normalRecord != null)
        {
            File.WriteAllText(ScoreBord.FILE_NAME_NORMAL, normalRecord);
        }
        ScoreBord.record = -1;
        ScoreBord.challengeRecord = -1;
        Input.mouseHeld = false;
        Program.Register();
        Scene.Load("Title");
        Frame();
    }

    //from the title's button to MainGame's first frames
    public static void Game(bool challenge)
    {
        Title();
        if (challenge)
        {
            Program.Find<TitleScene>().ChallengeButton();
        }
        else
        {
            Program.Find<TitleScene>().NormalButton();
        }
        Seconds(1.1f);
    }

    public static void Frame()
    {
        Program.Frames(1);
    }

    public static void Seconds(float seconds)
    {
        // The count is 60 frames a second, truncated, so 0.01 s gives no frame.
        Program.Frames((int)(seconds * 60));
    }

    public static void Mouse(float x, float y, bool held)
    {
        // x and y are screen fractions, and the frame run here lets the game read the new input.
        Input.mousePosition = new Vector3(x * Screen.width, y * Screen.height, 0);
        Input.mouseHeld = held;
        Frame();
    }

    public static Text Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>();
    }

    public static List<GameObject> Named(string prefix)
    {
        // This is a prefix match, so Wall also takes Wall(Clone).
        return Scene.Objects.Where(obj => obj.name.StartsWith(prefix)).ToList();
    }

    //walls beside a cell; a dead end has three
    public static int WallsAround(Vector3 cell)
    {
        return Named("Wall").Concat(Named("KinematicWall")).Count(wall =>
            System.Math.Abs(wall.transform.position.x - cell.x) + System.Math.Abs(wall.transform.position.z - cell.z) == 1);
    }

    public static GameObject Ball
    {
        get { return GameObject.FindGameObjectWithTag("Ball"); }
    }
}
