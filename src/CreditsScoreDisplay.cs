/*
 * Holds the final score and play time across scene loads and shows them through the attached
 * GUIText.
 */
using UnityEngine;

public class CreditsScoreDisplay : MonoBehaviour {

    private int mScore;
    private float mPlayTime;

    public int score
    {
        get
        {
            return mScore;
        }
        set
        {
            mScore = value;
            // The text is rebuilt only when score is set, so playTime must be assigned first to
            // appear in it.
            GetComponent<GUIText>().text = "Your final score is " + mScore.ToString() + " but the question is who cares?!" + "\n" + "Your life took " + playTime.ToString() + " seconds but the question is how much it matters";
        }
    }

    public float playTime
    {
        get
        {
            return mPlayTime;
        }
        set
        {
            mPlayTime = value;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
