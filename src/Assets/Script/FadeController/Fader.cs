/*
 * Fades a UI Image from transparent to opaque and then loads a named scene. The fade state lives
 * in static fields, so any script can call the static FadeStart, which only records the scene name
 * and duration. The instance's Update then does the per-frame work. Start must have run on the
 * object holding the Image before a fade can draw, because it fetches img and resets the shared
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
    //imageのインスタンスを入れるための変数
    private Image img;
    //imageのアルファ値（透過値）を変更するための、Colorのインスタンスを使う変数
    private static Color color;
    //フェード時の時間をここで変更
    private static float fadeTime;
    //シーンを変更するときに変更先のシーン名を入れるための変数
    //（他のファイルからでも変更できるように静的変数にしておく必要がある）
    private static string scName;
    //カウント用
    private static float timeCount;
    //フェード中か判別用
    private static bool isFade;

	// Use this for initialization
	void Start ()
    {
        //imageのインスタンスを取得
        img = GetComponent<Image>();
        //取得したImageのColorのインスタンスを取得
        color = img.color;
        //アルファを０にする
        color.a = 0;
        //カラーのインスタンス変数を取得したImageのColorに入れる
        img.color = color;
        //初期化
        timeCount = 0;
        isFade = false;
        scName = string.Empty;
        fadeTime = 0;
	}

    /// <summary>
    /// フェードインを始める際に呼ぶ関数
    /// </summary>
    /// <param name="sceneName">変更先のシーン名</param>
    /// <param name="time">かける時間</param>
    public static void FadeStart(string sceneName, float time)
    {
        // Calls made while a fade is running are ignored, so a caller that requests the fade every
        // frame still starts it only once.
        if(isFade == false)
        {
            fadeTime = time;
            scName = sceneName;
            isFade = true;
            color.a = 0;
        }
    }

	
	// Update is called once per frame
	void Update ()
    {
        if (isFade == true)
        {
            timeCount += Time.deltaTime;
            // Alpha rises linearly with elapsed time; with a time of 0.5, alpha is 0.5 after 0.25
            // s.
            color.a = timeCount / fadeTime;
            //一番下の階層にすることで、他の表示物に上書きするようにする
            img.transform.SetSiblingIndex(img.transform.parent.childCount - 1);
            img.color = color;
            // Alpha is pinned at exactly 1 before the scene change, because the division above can
            // overshoot 1 on the last frame.
            if(timeCount >= fadeTime)
            {
                color.a = 1f;
                img.color = color;
                //シーン切り替え
                Application.LoadLevel(scName);
                isFade = false;
            }
        }
	}
}
