/*
 * Counts down the remaining play time and ends the game when it runs out. The count is static, so
 * MazeCreater can add time through AddTime.
 */
using UnityEngine;

public class TimeCounter : MonoBehaviour
{
    private const float START_TIME = 120;
    private const float START_TIME_CHALLENGE = 240;
    private UnityEngine.UI.Text timeText;
    private static float timeCount;
    private static int viewTime;
    private float time;

	// Use this for initialization
	void Start ()
    {
        timeText = GetComponent<UnityEngine.UI.Text>();
        // Mode 0 starts with 120 s and any other mode with 240 s.
        if(Modes.mode == 0)
        {
            timeCount = START_TIME;
        }
        else
        {
            timeCount = START_TIME_CHALLENGE;
        }
	}

    public static void AddTime(int time)
    {
        timeCount += time;
    }
	
	// Update is called once per frame
	void Update ()
    {
        //時間のカウントがはじめてからなので、ゲーム中のみ時間を変動する処理を行っていいようにする
        if(GameSystem.state == GAME_STATE.GAME)
        {
            timeCount -= Time.deltaTime;
            time += Time.deltaTime;
        }

        // The display truncates, so 5.9 s shows as 5.
        viewTime = (int)timeCount;
        timeText.text = viewTime.ToString();

        // At zero the count is clamped and GAME_END is set again on every frame after that.
        if (timeCount <= 0)
        {
            timeCount = 0;
            GameSystem.state = GAME_STATE.GAME_END; 
        }

    }
}
