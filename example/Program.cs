// The Unity host's part, played on the console: it builds the Title, MainGame and Result scenes
// from code as the editor's scenes hold them, plays 60 frames a second through the engine
// stand-in, takes mouse commands on standard input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public const float FRAME_TIME = 1f / 60;

    /// <summary>
    /// Main registers the scene builders before loading Title, because Scene.Load calls the builder
    /// stored under the name and a missing key throws. It plays one frame before the first print so
    /// that every script's Start has run. It then reads standard input until it ends (ReadLine
    /// gives null), and prints the screen only after a command that succeeded.
    /// </summary>
    public static void Main()
    {
        Register();
        Scene.Load("Title");
        Frames(1);
        Console.WriteLine(Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting drops empty entries, so "  down 0.5  0.5" gives three words, and a blank
            // line gives none, which becomes the empty command and is reported as unknown.
            if (Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine(Show());
            }
        }
    }

    /// <summary>
    /// This must come before any Scene.Load, including the loads that Application.LoadLevel asks
    /// for at the end of a frame, since each one looks up its builder here.
    /// </summary>
    public static void Register()
    {
        Scene.builders["Title"] = BuildTitle;
        Scene.builders["MainGame"] = BuildMainGame;
        Scene.builders["Result"] = BuildResult;
    }

    /// <summary>
    /// Each frame advances Time.deltaTime by FRAME_TIME; a count of zero or less plays nothing.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Scene.PlayFrame(FRAME_TIME);
        }
    }

    /// <summary>
    /// Gives the first component of type T, taking objects in scene order, or null. Prefabs never
    /// join Scene.Objects, so only their copies can be found.
    /// </summary>
    public static T Find<T>() where T : Component
    {
        foreach (GameObject obj in Scene.Objects)
        {
            T component = obj.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }

    //one command; false when it could not be done
    static bool Run(string[] words)
    {
        string command = words.Length > 0 ? words[0] : "";
        // This is how many numbers the command needs: two for down and move (X and Y), one for
        // wait (seconds), and none for the rest.
        int count = command == "down" || command == "move" ? 2 : command == "wait" ? 1 : 0;
        float[] numbers = new float[count];
        for (int i = 0; i < count; i++)
        {
            // A missing or unreadable number stops the command before any frame is played, so the
            // mouse state is left as it was. The invariant culture makes "0.5" parse under any
            // locale.
            if (words.Length <= i + 1 || float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]) == false)
            {
                Console.WriteLine(command + ": a number is missing");
                return false;
            }
        }
        switch (command)
        {
            case "normal":
            case "challenge":
                // The buttons are pressed by calling the Title scene's methods directly, not
                // through the mouse; other scenes build no TitleScene, so the command fails there.
                TitleScene title = Find<TitleScene>();
                if (title == null)
                {
                    Console.WriteLine(command + ": the title's buttons are not here");
                    return false;
                }
                if (command == "normal")
                {
                    title.NormalButton();
                }
                else
                {
                    title.ChallengeButton();
                }
                // If the button asks for a scene change through Application.LoadLevel, the change
                // happens at the end of this frame, before the screen is printed.
                Frames(1);
                break;
            case "down":
            case "move":
                // X and Y are fractions of the screen: "down 0.5 0.25" gives (640, 180, 0) on 1280
                // by 720.
                Input.mousePosition = new Vector3(numbers[0] * Screen.width, numbers[1] * Screen.height, 0);
                // down and move do the same thing. GetMouseButtonDown is true only in a frame
                // where the button is held after a frame where it was not, so a move following a
                // down gives no new press.
                Input.mouseHeld = true;
                Frames(1);
                break;
            case "up":
                Input.mouseHeld = false;
                Frames(1);
                break;
            // The button is held for one frame, which reports a press if it was up before, and
            // then released for a second frame, so a click always plays two frames.
            case "click":
                Input.mouseHeld = true;
                Frames(1);
                Input.mouseHeld = false;
                Frames(1);
                break;
            case "wait":
                // Seconds become frames, with the fraction cut off: "wait 0.5" plays 30 frames,
                // "wait 0.01" gives 0.6 and plays none, and a negative time plays none.
                Frames((int)(numbers[0] * 60));
                break;
            default:
                Console.WriteLine("unknown command: " + command + " (normal, challenge, down X Y, move X Y, up, click, wait S)");
                return false;
        }
        return true;
    }

    //the scene, its visible Texts, and where the ball and the goal are
    static string Show()
    {
        // The scene name comes first, then each Text whose alpha is above zero, in scene order;
        // the OutroText, built fully transparent, stays out until something raises its alpha.
        List<string> parts = new List<string> { Scene.name };
        foreach (GameObject obj in Scene.Objects)
        {
            Text text = obj.GetComponent<Text>();
            if (text != null && text.color.a > 0)
            {
                parts.Add(obj.name + ": " + text.text);
            }
        }
        // Only objects in the scene are searched, so the Ball prefab itself is never found, only a
        // copy that Instantiate made, because the copy keeps the tag. Just x and z are printed,
        // with one decimal each.
        GameObject ball = GameObject.FindGameObjectWithTag("Ball");
        Goal goal = Find<Goal>();
        if (ball != null)
        {
            parts.Add(string.Format(CultureInfo.InvariantCulture, "ball x {0:F1} z {1:F1}", ball.transform.position.x, ball.transform.position.z));
        }
        if (goal != null)
        {
            parts.Add(string.Format(CultureInfo.InvariantCulture, "goal x {0:F1} z {1:F1}", goal.transform.position.x, goal.transform.position.z));
        }
        return string.Join(" | ", parts);
    }

    /// <summary>
    /// Set fills the private serialized fields that the title's scripts read, so each field name
    /// must match the script's field exactly.
    /// </summary>
    static void BuildTitle()
    {
        Transform canvas = new GameObject("Canvas").transform;
        new GameObject("TitleScene").AddComponent<TitleScene>();
        Record record = new GameObject("Record").AddComponent<Record>();
        Set(record, "normalRec", UIText("NormalRecord", "", canvas));
        Set(record, "challengeRec", UIText("ChallengeRecord", "", canvas));
        UIText("ClickText", "CHOOSE A MODE", canvas).gameObject.AddComponent<TitleClick>();
        MazeCreaterForTitle creater = new GameObject("MazeCreater").AddComponent<MazeCreaterForTitle>();
        Set(creater, "wall", GameObject.Prefab("Wall"));
        Set(creater, "ground", GameObject.Prefab("Ground"));
        Set(creater, "kinematicWall", GameObject.Prefab("KinematicWall"));
        Set(creater, "goal", GoalPrefab());
        Fade(canvas);
    }

    static void BuildMainGame()
    {
        GameObject system = new GameObject("SystemObject");
        system.AddComponent<GameSystem>();
        MazeCreater creater = system.AddComponent<MazeCreater>();
        VirtualStick stick = system.AddComponent<VirtualStick>();
        Camera("MainCamera").gameObject.AddComponent<CameraControll>();
        Camera("MapCamera").gameObject.AddComponent<MapCamera>();

        Transform canvas = new GameObject("Canvas").transform;
        UIText("IntroText", "", canvas).gameObject.AddComponent<Intro>();
        UIText("TimeText", "", canvas).gameObject.AddComponent<TimeCounter>();
        UIText("ScoreText", "", canvas).gameObject.AddComponent<ScoreText>();
        // Alpha 0 keeps this text out of Show until something makes it visible.
        UIText("OutroText", "TIME UP!!", canvas).color = new Color(1, 1, 1, 0);
        GameObject stickPoint = new GameObject("StickPoint");
        Set(stick, "mousePos", stickPoint.AddComponent<Image>());
        stickPoint.transform.parent = canvas;
        Fade(canvas);

        GameObject[] walls = new GameObject[4];
        for (int i = 0; i < walls.Length; i++)
        {
            walls[i] = GameObject.Prefab("Wall" + i);
        }
        GameObject ball = GameObject.Prefab("Ball");
        // The tag is set on the prefab because Instantiate copies tags, and FindGameObjectWithTag
        // and Show look copies up by "Ball".
        ball.tag = "Ball";
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        ball.AddComponent<GroundControll>();
        GameObject line = GameObject.Prefab("Line");
        line.AddComponent<Image>();
        // The four wall prefabs, Wall0 to Wall3, go in as one array field.
        Set(creater, "wall", walls);
        Set(creater, "kinematicWall", GameObject.Prefab("KinematicWall"));
        Set(creater, "ground", GameObject.Prefab("Ground"));
        Set(creater, "goal", GoalPrefab());
        Set(creater, "ball", ball);
        Set(stick, "line", line);
        Set(stick, "canvas", canvas);
    }

    static void BuildResult()
    {
        Transform canvas = new GameObject("Canvas").transform;
        ResultText result = canvas.gameObject.AddComponent<ResultText>();
        Set(result, "resText", UIText("ResultText", "RESULT", canvas).gameObject);
        Set(result, "mazText", UIText("MazeText", "CLEARED MAZES", canvas).gameObject);
        Set(result, "noText", UIText("NoText", "0", canvas).gameObject);
        Set(result, "rankText", UIText("RankText", "NEW RECORD!!", canvas).gameObject);
        Set(result, "pushText", UIText("PushText", "CLICK", canvas).gameObject);
        Fade(canvas);
    }

    static GameObject GoalPrefab()
    {
        GameObject goal = GameObject.Prefab("Goal");
        goal.AddComponent<Goal>();
        goal.AddComponent<AudioSource>();
        // As a trigger, each copy is checked every frame by Physics.Step against moving bodies,
        // which calls OnTriggerEnter on its scripts.
        goal.AddComponent<Collider>().isTrigger = true;
        return goal;
    }

    static Camera Camera(string tag)
    {
        // The camera object gets the same string as both its name and its tag.
        GameObject cam = new GameObject(tag);
        cam.tag = tag;
        return cam.AddComponent<Camera>();
    }

    static Text UIText(string name, string str, Transform canvas)
    {
        GameObject obj = new GameObject(name);
        Text text = obj.AddComponent<Text>();
        text.text = str;
        obj.transform.parent = canvas;
        return text;
    }

    static void Fade(Transform canvas)
    {
        GameObject fade = new GameObject("Fade");
        fade.AddComponent<Image>();
        fade.AddComponent<Fader>();
        fade.transform.parent = canvas;
    }

    //what the scene file holds for a script's [SerializeField] field
    static void Set(object script, string field, object value)
    {
        // Only private instance fields declared on the script's own type are found. A wrong name,
        // a public field or a field inherited from a base class gives null from GetField, so the
        // call throws, and a value of the wrong type makes SetValue throw.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
