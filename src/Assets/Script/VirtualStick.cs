/*
 * Draws the on-screen stick from GroundControll's static viewport positions while GroundControll
 * sets stickState to VIEW, and hides it in WAIT by setting alpha to 0. The four line images are
 * spread from the stick base toward the mouse, and a marker is placed at the mouse itself. Each
 * viewport position is converted to screen pixels by multiplying x by Screen.width and y by
 * Screen.height.
 */
using UnityEngine;

public class VirtualStick : MonoBehaviour
{
    const int AMOUNT = 4;

    //スティック（つなぐ棒のイメージの画像の表示）
    [SerializeField]
    GameObject line;

    //表示先のキャンパス
    [SerializeField]
    Transform canvas;

    //スティックの操作対象ポジションを表示する球
    [SerializeField]
    UnityEngine.UI.Image mousePos;

    public STICK_STATE stickState;
    Color sColor;

    
    Vector2 stickPos, mouse, center;

    Vector2[] pos;
    UnityEngine.UI.Image[] lineImgs;

    // Use this for initialization
    void Start ()
    {
        pos = new Vector2[AMOUNT];

        lineImgs = new UnityEngine.UI.Image[AMOUNT];
        GameObject work;
        for(int i = 0; i < AMOUNT; i++)
        {
            work = Instantiate(line, Vector3.zero, Quaternion.identity) as GameObject;
            lineImgs[i] = work.GetComponent<UnityEngine.UI.Image>();
            // The line images are put under the canvas so the UI draws them.
            lineImgs[i].gameObject.transform.parent = canvas;
        }
        sColor = Color.white;
    }

    // Update is called once per frame
    void Update ()
    {
        switch (stickState)
        {
            case STICK_STATE.WAIT:
                sColor.a = 0;
                for (int i = 0; i < AMOUNT; i++)
                {
                    lineImgs[i].color = sColor;
                }
                mousePos.color = sColor;
                break;
            case STICK_STATE.VIEW:
                // The marker follows the raw mouse position, not the clamped stick position.
                mouse = GroundControll.mousePosition;
                center = GroundControll.stickBasePos;

                Vector2 mouseToCenter = mouse - center;
                float distance = mouseToCenter.magnitude;
                float eachDistance;
                sColor.a = 0.5f;

                //スクリーン座標に変換
                center.x = center.x * Screen.width;
                center.y = center.y * Screen.height;
                for (int i = 0; i < AMOUNT; i++)
                {
                    // Segment i sits i / 4 of the way along, so segment 0 is on the base and
                    // segment 3 is at three quarters. With a distance of 0.2, segment 2 lies 0.1
                    // from the base.
                    eachDistance = distance / AMOUNT * i;
                    pos[i] = mouseToCenter.normalized * eachDistance;
                    pos[i].x = pos[i].x * Screen.width;
                    pos[i].y = pos[i].y * Screen.height;
                    // The offset is converted to pixels and then added to the base, which is
                    // already in pixels.
                    pos[i] += center;
                    lineImgs[i].rectTransform.position = pos[i];
                    lineImgs[i].color = sColor;
                }

                mouse.x = mouse.x * Screen.width;
                mouse.y = mouse.y * Screen.height;
                //マウスの着地地点
                mousePos.rectTransform.position = mouse;
                mousePos.color = sColor;

                break;
        }

        
    }
}
