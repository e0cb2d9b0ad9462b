using UnityEngine;

public class Modes : MonoBehaviour
{
    /// <summary>
    /// 0 selects a 23 x 23 maze, 120 s, and 20 s added per goal. Any other value selects 31 x 31,
    /// 240 s, and 30 s per goal.
    /// </summary>
    public static int mode;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
