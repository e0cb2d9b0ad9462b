/*
 * Draws the opening countdown and START text, then fades it out. Setting GameSystem.state to GAME
 * when the count reaches zero is what unlocks the controls and the timer.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
    enum INTRO_STATE
    {
        COUNTDOWN,
        GAME_START,
        INTRO_END
    }
    private INTRO_STATE state;

    private const float TIME_MAX = 3.9f;
    private const float EFFECT_TIME = 0.5f;
    private int viewIntroTime;
    private float counTime;

    private UnityEngine.UI.Text introText;
    private float effectCount;
    private float alpha;

    private Color textColor;

    // Use this for initialization
    void Start ()
    {
        introText = GetComponent<UnityEngine.UI.Text>();
        counTime = TIME_MAX;
        // Integer casts truncate, so from 3.9 the display shows 3 for 0.9 s, then 2 and 1 for a
        // second each. When counTime drops below 1 the value becomes 0 and is at once replaced by
        // START!!, so 0 is never shown.
        viewIntroTime = (int)counTime;
        alpha = introText.color.a;
        textColor = introText.color;
    }
	
	// Update is called once per frame
	void Update ()
    {
        switch (state)
        {
            case INTRO_STATE.COUNTDOWN:
                //3秒間カウントダウンする描画
                counTime -= Time.deltaTime;
                viewIntroTime = (int)counTime;
                introText.text = viewIntroTime.ToString();
                if (viewIntroTime <= 0)
                {
                    // This is set every frame during the 0.5 s that START!! stays at full opacity.
                    GameSystem.state = GAME_STATE.GAME;
                    //演出用に一瞬startを描画
                    introText.text = "START!!";
                    effectCount += Time.deltaTime;
                }
                if (effectCount >= EFFECT_TIME)
                {
                    state = INTRO_STATE.GAME_START;
                    effectCount = 0;
                }
                break;
            case INTRO_STATE.GAME_START:
                float alpha = 0;
                effectCount += Time.deltaTime;
                // The local alpha falls from 1 to 0 over EFFECT_TIME and scales the text's
                // original alpha in the field. At 0.25 s the text is at half its starting opacity.
                alpha = 1 - (effectCount / EFFECT_TIME);
                textColor.a = this.alpha * alpha;
                introText.color = textColor;
                if (effectCount >= EFFECT_TIME)
                {
                    // INTRO_END matches no case, so the script goes idle with the text
                    // transparent.
                    state = INTRO_STATE.INTRO_END;
                    
                }
                break;
            default:
                break;
        }
    }
}
