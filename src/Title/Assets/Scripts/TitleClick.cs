using UnityEngine;
using UnityEngine.UI;

public class TitleClick : MonoBehaviour {

	Text clText;
	Color col;
	float timeCount;

	// Use this for initialization
	void Start () {
		clText = GetComponent<Text> ();
		timeCount = 0;
		col = clText.color;
	}
	
	// Update is called once per frame
	void Update () {
		timeCount += Time.deltaTime;
		// Maps sine to alpha 0..1, a full fade every 2.09 seconds.
		col.a = (Mathf.Sin(timeCount*3) + 1) / 2;
		clText.color = col;
	}
}
