using UnityEngine;

/// <summary>
/// Empty behaviour; the map camera is positioned, sized and parented to the ground by
/// MazeCreater.SetGround.
/// </summary>
public class MapCamera : MonoBehaviour
{
    Vector3 pos;
    float size;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
