using UnityEngine;

public class ScoreText : MonoBehaviour
{
    private UnityEngine.UI.Text scoreText;
    private string text = "MAZE:";

	// Use this for initialization
	void Start ()
    {
        scoreText = GetComponent<UnityEngine.UI.Text>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Refreshed every frame, so the label follows ScoreCounter.score without any notification.
        scoreText.text = text + ScoreCounter.score;
	}
}
