/*
 * Keeps a static count of cleared mazes that survives scene loads; InitScore resets it and
 * AddScore adds one.
 */
using UnityEngine;

public class ScoreCounter : MonoBehaviour
{
    static int clearMaze;

    public static int score
    {
        get { return clearMaze; }
    }

    public static void AddScore()
    {
        clearMaze++;
    }

    public static void InitScore()
    {
        clearMaze = 0;
    }
}
