/*
 * Loads the saved records when the scene starts and lets either of two buttons pick the mode and
 * fade to MainGame.
 */
using UnityEngine;

public class TitleScene : MonoBehaviour
{
    /// <summary>
    /// Set by the first button press so that later presses of either button are ignored during the
    /// fade.
    /// </summary>
    private bool isPush;
    void Start()
    {
        ScoreBord.ReadRecord();
        isPush = false;
    }

    public void NormalButton()
    {
        if (isPush == false)
        {
            isPush = true;
            // Mode 0 is the value ResultText and ScoreBord.SaveRecord treat as the normal record;
            // 1 selects the challenge record.
            Modes.mode = 0;
            Fader.FadeStart("MainGame", 1.0f);
        }
    }

    public void ChallengeButton()
    {
        if (isPush == false)
        {
            isPush = true;
            Modes.mode = 1;
            Fader.FadeStart("MainGame", 1.0f);
        }
    }
    void Update()
    {
    }
}
