/*
 * Trigger on the goal marker that ends a maze run when the ball enters it during play.
 */
using UnityEngine;

public class Goal : MonoBehaviour
{
    bool isRun;
    AudioSource se;

    public void Init()
    {
        //判定作成直後コライダーに引っかかり、一瞬でゴール判定になってしまわないように
        isRun = false;
        se = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
    void Update()
    {
	}

    /// <summary>
    /// Sets GOAL for GameSystem, freezes the ball and snaps it onto the goal's x and z, keeping its
    /// height. isRun blocks a second trigger until Init runs again on a new goal.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        //ゴールの判定を出すのは、ボールのみとする
        //かつ一度ゴールしてたら無視するように
        if(col.tag == "Ball" && isRun == false && GameSystem.state == GAME_STATE.GAME)
        {
            //ゲーム中の場合のみ
            GameSystem.state = GAME_STATE.GOAL;
            col.GetComponent<Rigidbody>().isKinematic = true;
            Vector3 pos = transform.position;
            pos = new Vector3(pos.x, col.transform.position.y, transform.position.z);
            col.transform.position = pos;
            isRun = true;
            se.Play();
        }
    }
}
