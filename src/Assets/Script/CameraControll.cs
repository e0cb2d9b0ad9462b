using UnityEngine;

public class CameraControll : MonoBehaviour
{

    Transform ballPos;
    Vector3 target, pos;

    //スティックのポジションをいじりたい気持ちは
    //押さえて使ってほしい・・・
    [SerializeField]
    Vector3 FOR_TARGETPOS = new Vector3(0, 3, -3);

    //カメラはボールの座標から一定の差分だけ離した位置に移動させています

	// Use this for initialization
	void Start ()
    {
        ballPos = GameObject.FindGameObjectWithTag("Ball").GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Plain offset follow with no smoothing or rotation; with the default (0, 3, -3) the
        // camera sits 3 above and 3 behind the ball.
        target =  ballPos.position + FOR_TARGETPOS;
        transform.position = target;


	}
}
