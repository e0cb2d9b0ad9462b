using UnityEngine;

//試作状態
public enum STICK_STATE
{
    /// <summary>
    /// WAIT is the first member, so a default STICK_STATE is WAIT.
    /// </summary>
    WAIT,   //待機
    VIEW,   //表示
}
