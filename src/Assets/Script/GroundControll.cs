/*
 * Turns mouse drags into a virtual stick and pushes the Rigidbody with it while the game is in
 * play. A click fixes the stick base in viewport coordinates, 0 to 1 across the screen. While the
 * button is held, the stick moves toward the mouse, clamped to 0.1 from the base. After release it
 * slides back, and its offset from the base becomes an acceleration. The base, mouse and stick
 * positions are exposed as static properties for VirtualStick, and this script sets that
 * component's stickState each frame.
 */
using UnityEngine;

public class GroundControll : MonoBehaviour
{
    /// <summary>
    /// WAIT means no drag, IS_CLICK means the button is held, and IS_REPAIR means the stick is
    /// returning to the base after release.
    /// </summary>
    enum CONTROLL_STATE
    {
        WAIT,
        IS_CLICK,
        IS_REPAIR
    }

    //よくさわりそうな変数が定数のほうが管理しやすいと思ったので
    private const float STICK_SPEED = 0.1f;
    /// <summary>
    /// Stick radius in viewport units; dividing by it gives movePower a length of at most 1.
    /// </summary>
    private const float MAX_DISTANCE = 0.1f;
    private const float MAX_TILT = 20f;

    Camera cam;


    //現在の操作状態を保持しておく変数
    private CONTROLL_STATE cState;

    //座標をほかスクリプトから利用したかったのでstatic
    private static Vector2 clickPos, mousePos, stickPos;



    //操作スティック
    VirtualStick vStick;
    Vector2 movePower;
    Vector3 tilt = new Vector3();
    Rigidbody rgd;

    
    
    //読み取り専用プロパティです
    //static変数の参照用のため読み取り専用となっている
    public static Vector2 stickPosition
    {
        get { return stickPos; }
    }
    public static Vector2 mousePosition
    {
        get { return mousePos; }
    }
    public static Vector2 stickBasePos
    {
        get { return clickPos; }
    }

    // Use this for initialization
    void Start()
    {
        cState = CONTROLL_STATE.WAIT;
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        rgd = GetComponent<Rigidbody>();
        vStick = GameObject.Find("SystemObject").GetComponent<VirtualStick>();
    }

    /// <summary>
    /// ゲーム側で操作状態（クリックしていないかどうか？）を確認して、その状態ごとに操作を制御する
    /// </summary>
    void StateChanger()
    {
        switch(cState)
        {
            case CONTROLL_STATE.WAIT:
                if(Input.GetMouseButtonDown(0))
                {
                    cState = CONTROLL_STATE.IS_CLICK;
                    //クリックした座標をゲーム中の座標位置に変換して保存
                    clickPos = cam.ScreenToViewportPoint(Input.mousePosition);
                    stickPos = clickPos;
                    print(clickPos);
                }
                break;

            case CONTROLL_STATE.IS_CLICK:
                if(Input.GetMouseButton(0) == false)
                {
                    //クリックを離した
                    cState = CONTROLL_STATE.IS_REPAIR;
                }

                //スティックだす
                vStick.stickState = STICK_STATE.VIEW;

                //マウスの現在地から、クリックした点が中心の時のポジションを求める

                //マウスのポジション
                mousePos = cam.ScreenToViewportPoint(Input.mousePosition);
                //マウスとクリックポジションから、新たなポジションの向きと大きさを求めてる
                Vector2 tmp = mousePos - clickPos;
                //計算したポジション分、計算元になった座標をずらす
                Vector2 v1 = clickPos + tmp;

                //マウスポインタがクリックした場所から0.1以上離れたら、クリックした場所から0.1の位置に制限する
                if (tmp.magnitude >= MAX_DISTANCE)
                {
                    // Example: a mouse offset of (0.3, 0) is cut to (0.1, 0), the edge of the
                    // stick range.
                    v1 = clickPos + tmp.normalized * MAX_DISTANCE;
                }

                //スティックがマウスの位置に近づいていくように仕向ける処理
                Vector2 tmp2 = v1 - stickPos;
                // The stick steps 0.1 per frame toward the target, and the check below snaps it
                // once it is within 0.1. Example: with the target 0.05 to the right, the stick
                // lands 0.1 right, is within 0.1 of the target and snaps to it.
                stickPos += tmp2.normalized * STICK_SPEED;

                //もしスティックがマウスポインタと0.1の距離近くだったら、スティックを止める
                if (Vector2.Distance(stickPos, v1) <= 0.1f)
                {
                    stickPos = v1;
                }
                // Example: a stick 0.05 right of the base gives movePower (0.5, 0) and, below, an
                // acceleration of (10, 0, 0).
                movePower = (stickPos - clickPos) / MAX_DISTANCE;


                break;

            case CONTROLL_STATE.IS_REPAIR:
                if(Input.GetMouseButtonDown(0))
                {
                    // A new click while returning keeps the old clickPos as the stick base.
                    cState = CONTROLL_STATE.IS_CLICK;
                }

                //スティック消して
                vStick.stickState = STICK_STATE.WAIT;

                //マウスをもう離したから、スティックの位置調整
                Vector2 tmp3 = clickPos - stickPos;
                Vector2 v2 = tmp3.normalized;

                stickPos += v2 * STICK_SPEED;

                // Once it is back at the base, the stick ends at exactly clickPos, so movePower is
                // computed as zero before WAIT. WAIT never changes movePower, so that zero force
                // persists until the next drag.
                if(Vector2.Distance(stickPos, clickPos) <= 0.1f)
                {
                    //動きをとめる
                    stickPos = clickPos;
                    cState = CONTROLL_STATE.WAIT;
                }

                movePower = (stickPos - clickPos) / MAX_DISTANCE;




                break;
            default:
                break;
        }

        // Viewport y becomes world z, and each axis is scaled up to MAX_TILT.
        tilt.Set(movePower.x * MAX_TILT,0, movePower.y * MAX_TILT);
        rgd.AddForce(tilt, ForceMode.Acceleration);

        //最高速度以上になるのを防ぐ安全措置
        if(rgd.velocity.magnitude >= MAX_TILT)
        {
            Vector3 tmp = rgd.velocity;
            // Speed is capped at MAX_TILT by rescaling the velocity while keeping its direction.
            rgd.velocity = tmp.normalized * MAX_TILT;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //ゲーム状態がプレイ中のみ、操作を行えるようにする
        if (GameSystem.state == GAME_STATE.GAME)
        {
            // Outside play the stick state freezes and no force is applied.
            StateChanger();
        }
	}
}
