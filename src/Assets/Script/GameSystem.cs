/*
 * Holds the game phase in a static field that other scripts read and write, and reacts to it every
 * frame. GAME_END stops the ball, shows the outro text and, after CHANGE_TIME seconds, asks the
 * fader to load the result scene. GOAL starts the maze rebuild, adds a point and moves to
 * MAZE_GEN, which lasts until the maze script sets GAME again.
 */
using UnityEngine;

public class GameSystem : MonoBehaviour
{
    private const float CHANGE_TIME = 1f;

    //外部からも状態を取得できるように静的変数で
    public static GAME_STATE state;
    //メイズジェネレーター
    private MazeCreater mCreater;

    private UnityEngine.UI.Text outro;
    private Color outroCol;

    private float resChangeTime;

	// Use this for initialization
	void Start ()
    {
        mCreater = GetComponent<MazeCreater>();
        //状態の初期化
        state = GAME_STATE.INTRO;
        outro = GameObject.Find("OutroText").GetComponent<UnityEngine.UI.Text>();
        outroCol = outro.color;

        resChangeTime = 0;
	}


    /// <summary>
    /// ゲーム内での状態を判別して、その状態ごとに演出を行う関数です
    /// </summary>
    public void StateBehavior()
    {
        switch (state)
        {
            case GAME_STATE.INTRO:
                break;
            case GAME_STATE.GAME:
                break;
            case GAME_STATE.GAME_END:
                mCreater.BallStop();
                outroCol.a = 1;
                outro.color = outroCol;
                resChangeTime += Time.deltaTime;
                // Once past the limit this runs every frame, and Fader ignores the repeated
                // requests while it is fading.
                if(resChangeTime >= CHANGE_TIME)
                {
                    Fader.FadeStart("Result", 0.5f);
                }
                break;
            case GAME_STATE.GOAL:
                mCreater.RegenerateMaze();
                ScoreCounter.AddScore();
                //新しく迷路を作成するとき
                state = GAME_STATE.MAZE_GEN;
                break;
            default:
                break;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        //毎フレーム、ゲーム側の状態を監視する関数を呼ぶ
        StateBehavior();
	}
}
