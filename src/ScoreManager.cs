/*
 * Keeps the running score with a streak bonus and writes it to the attached GUIText.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
    private BallMode currentBallMode;
    private int scoreBonus,score;
    private GUIText guiScore;

    public int Score
    {
        get
        {
            return score;
        }
    }

	// Use this for initialization
	void Start () {
        guiScore = GetComponent<GUIText>();
	}

    public void CalculateScore(BallMode ballMode)
    {
        if (ballMode == currentBallMode)
        {
            // A repeat of the same mode grows the bonus, so three reds in a row add 1, 2 and 3 for
            // 6 in total; a new mode resets it to 1.
            scoreBonus++;
        }
        else
        {
            scoreBonus = 1;
            currentBallMode = ballMode;
        }
        score += scoreBonus;
        guiScore.text = "Score: " + score.ToString();
    }
}
