/*
 * Shows both stored best scores, refreshing the two texts every frame from ScoreBord's static
 * fields and showing an unloaded -1 as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Record : MonoBehaviour
{
    [SerializeField]
    private Text normalRec;
    [SerializeField]
    private Text challengeRec;

    private int normal;
    private int challenge;

    void Start()
    {
        
    }

    void Update()
    {
        //読み込んだ記録を設定
        normal = ScoreBord.record;
        challenge = ScoreBord.challengeRecord;
        // Records stay -1 until ScoreBord.ReadRecord has run.
        if (normal < 0)
        {
            normal = 0;
        }
        if (challenge < 0)
        {
            challenge = 0;
        }

        //文字列に変換
        normalRec.text = normal.ToString();
        challengeRec.text = challenge.ToString();
    }
}
