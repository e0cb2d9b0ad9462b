using UnityEngine;

//ゲームの状態
public enum GAME_STATE
{
    /// <summary>
    /// INTRO is the first member, so a default GAME_STATE is INTRO.
    /// </summary>
    INTRO,      //紙芝居
    GAME,       //プレイ中
    GOAL,       //ゴール後
    MAZE_GEN,   //迷路生成
    GAME_END,   //ゲーム終了
}
