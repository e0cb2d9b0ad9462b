/*
 * Runs a results screen as a state machine advanced once per frame. The heading, the maze label
 * and the count text each fade in 0.5 seconds apart. The count then climbs to ScoreCounter.score,
 * one step every 0.25 seconds. If that score is strictly higher than the stored record for the
 * current Modes.mode, it replaces the record, is saved through ScoreBord.SaveRecord and the rank
 * text is revealed; otherwise the rank text stays hidden. A click skips any waiting delay, and the
 * final state pulses a prompt until a click fades to the Title scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultText : MonoBehaviour
{
    /// <summary>
    /// States run in declaration order, except that RESULT_NO_COUNT jumps straight to RESULT_END
    /// when no new record is set.
    /// </summary>
    private enum RESULT_STATE
    {
        RESULT_VIEW,            //リザルト表示
        RESULT_MAZE_VIEW,       //踏破した迷路表示
        RESULT_NO_VIEW,         //迷路の数を表示
        RESULT_NO_COUNT,        //迷路の数をカウント
        RESULT_RANK_VIEW,       //Rankを表示
        RESULT_END
    };

    /// <summary>
    /// Seconds between one text appearing and the next. A click sets timeCount to this value so the
    /// next text shows on the same frame.
    /// </summary>
    private const float VIEW_TIME = 0.5f;
    private RESULT_STATE rState;
    /// <summary>
    /// Seconds since the current state began. Every transition resets it to 0, and RESULT_END uses
    /// it as the phase of the pulsing prompt.
    /// </summary>
    private float timeCount;

    [SerializeField]
    private GameObject resText;
    private Text res;
    private Color resColor;

    [SerializeField]
    private GameObject mazText;
    private Text maz;
    private Color mColor;

    [SerializeField]
    private GameObject noText;
    private Text no;
    private Color nColor;
    /// <summary>
    /// Number currently shown by the count text; it climbs from 0 to ScoreCounter.score during
    /// RESULT_NO_COUNT.
    /// </summary>
    private int clearMaze;

    [SerializeField]
    private GameObject rankText;
    private Text rank;
    private Color rankColor;

    [SerializeField]
    private GameObject pushText;
    private Text push;
    private Color pColor;
    private float alpha;

    void Start()
    {
        res = resText.GetComponent<Text>();
        resColor = res.color;
        // Each text keeps its inspector colour but starts fully transparent. The cached Color is
        // reused later so that only alpha changes.
        resColor.a = 0;
        res.color = resColor;

        maz = mazText.GetComponent<Text>();
        mColor = maz.color;
        mColor.a = 0;
        maz.color = mColor;

        no = noText.GetComponent<Text>();
        nColor = no.color;
        nColor.a = 0;
        no.color = mColor;
        clearMaze = 0;

        rank = rankText.GetComponent<Text>();
        rankColor = rank.color;
        rankColor.a = 0;
        rank.color = rankColor;

        push = pushText.GetComponent<Text>();
        pColor = push.color;
        pColor.a = 0;
        push.color = pColor;

        timeCount = 0;
        rState = RESULT_STATE.RESULT_VIEW;
    }
    // Update is called once per frame
    void Update()
    {
        // Added before the switch so every state sees the elapsed time including this frame.
        timeCount += Time.deltaTime;
        switch (rState)
        {
            case RESULT_STATE.RESULT_VIEW:
                if (Input.GetMouseButtonDown(0))
                {
                    // Forcing the timer to the threshold makes the check below succeed on this
                    // frame.
                    timeCount = VIEW_TIME;
                }
                if (timeCount >= VIEW_TIME)
                {
                    resColor.a = 1.0f;
                    res.color = resColor;
                    timeCount = 0;
                    rState = RESULT_STATE.RESULT_MAZE_VIEW;
                }
                break;
            case RESULT_STATE.RESULT_MAZE_VIEW:
                if (Input.GetMouseButtonDown(0))
                {
                    timeCount = VIEW_TIME;
                }
                if (timeCount >= VIEW_TIME)
                {
                    mColor.a = 1.0f;
                    maz.color = mColor;
                    timeCount = 0;
                    rState = RESULT_STATE.RESULT_NO_VIEW;
                }
                break;
            case RESULT_STATE.RESULT_NO_VIEW:
                if (Input.GetMouseButtonDown(0))
                {
                    timeCount = VIEW_TIME;
                }
                if (timeCount >= VIEW_TIME)
                {
                    nColor.a = 1.0f;
                    no.color = nColor;
                    timeCount = 0;
                    rState = RESULT_STATE.RESULT_NO_COUNT;

                    // Sets the count text to 0 on the same frame it becomes visible.
                    no.text = clearMaze.ToString();
                }
                break;
            // Ticks every 0.25 seconds. For a score of 3 the text reads 0, then 1, 2 and 3 at
            // 0.25, 0.5 and 0.75 seconds, and the tick that reaches the score also decides the
            // next state.
            case RESULT_STATE.RESULT_NO_COUNT:  //迷路カウント
                if(Input.GetMouseButtonDown(0))
                {
                    // A click jumps the count to the final score. The next tick then increments
                    // past it and clamps back, so the result still lands on the score.
                    clearMaze = ScoreCounter.score;
                }
                if (timeCount >= 0.25f)
                {
                    timeCount = 0;
                    clearMaze++;
                    // The >= check together with the clamp also ends a score of 0, whose first
                    // tick would otherwise show 1.
                    if (clearMaze >= ScoreCounter.score)
                    {
                        clearMaze = ScoreCounter.score;
                        // Mode 0 compares against ScoreBord.record and any other mode against
                        // ScoreBord.challengeRecord, matching the file SaveRecord writes for that
                        // mode.
                        if(Modes.mode == 0)
                        {
                            // Only a strictly higher score counts as a new record; a tie goes
                            // straight to RESULT_END without showing the rank text.
                            if (ScoreCounter.score > ScoreBord.record)
                            {
                                rState = RESULT_STATE.RESULT_RANK_VIEW;
                                // The static record is updated before saving because SaveRecord
                                // writes the current static value.
                                ScoreBord.record = ScoreCounter.score;

                                //ハイスコア書き込み
                                ScoreBord.SaveRecord(Modes.mode);
                            }
                            else
                            {
                                rState = RESULT_STATE.RESULT_END;
                            }
                        }
                        else
                        {
                            if (ScoreCounter.score > ScoreBord.challengeRecord)
                            {
                                rState = RESULT_STATE.RESULT_RANK_VIEW;
                                ScoreBord.challengeRecord = ScoreCounter.score;

                                //ハイスコア書き込み
                                ScoreBord.SaveRecord(Modes.mode);
                            }
                            else
                            {
                                rState = RESULT_STATE.RESULT_END;
                            }
                        }
                    }
                    no.text = clearMaze.ToString();
                }
                break;
            case RESULT_STATE.RESULT_RANK_VIEW:
                if (Input.GetMouseButtonDown(0))
                {
                    timeCount = VIEW_TIME;
                }
                if (timeCount >= VIEW_TIME)
                {
                    rankColor.a = 1.0f;
                    rank.color = rankColor;
                    timeCount = 0;
                    rState = RESULT_STATE.RESULT_END;
                }
                break;
            case RESULT_STATE.RESULT_END:
                // Pulses the prompt alpha between 0 and 1. Because timeCount restarts at 0 on
                // entering this state, the pulse begins at 0.5 and repeats about every 2.09
                // seconds (2π/3).
                alpha = (Mathf.Sin(timeCount * 3.0f) + 1.0f) / 2.0f;
                pColor.a = alpha;
                push.color = pColor;
                if (Input.GetMouseButtonDown(0))
                {
                    Fader.FadeStart("Title", 0.5f);
                }
                break;
        }
    }
}
