/*
 * Keeps the score and streak labels current during play. At game end it shows the final score and
 * compares it with the best score saved in PlayerPrefs. A new best is saved and passed to the
 * PlayServicesManager found by the PlayServices tag for leaderboard reporting.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour {

  private const string HIGH_SCORE_KEY = "HighScore";

  private int score;

  public UILabel scoreLabel;
  public UILabel endScoreLabel;
  public UILabel streakLabel;
  public UILabel bestScoreLabel;
  public UILabel bestScoreText;
  public UILabel doublePointsLabel;

	void Start () {
    scoreLabel.enabled = true;
    streakLabel.enabled = true;
    score = 0;
	}

  public void UpdateScore(int points)
  {   
    score += points;
    scoreLabel.text = score.ToString();
  }

  public void UpdateStreak()
  {
    streakLabel.text = GameParameters.Streak.ToString();
  }

  public void GameEnded()
  {
    doublePointsLabel.enabled = false;
    scoreLabel.enabled = false;
    streakLabel.enabled = false;
    endScoreLabel.text = score.ToString();   

    // GetInt returns 0 when no best score is saved yet.
    int bestScore = PlayerPrefs.GetInt(HIGH_SCORE_KEY);

    bestScoreLabel.text = bestScore.ToString();

    // A first game with no saved best always stores its score and reports it online.
    if(bestScore > 0)
    {
      // A score equal to the saved best is neither saved nor reported; only a strictly higher one
      // is.
      if(bestScore < score)
      {
        PlayerPrefs.SetInt(HIGH_SCORE_KEY, score);
        bestScoreLabel.text = score.ToString();

        var playServicesManager = GameObject.FindGameObjectWithTag("PlayServices").GetComponent<PlayServicesManager>();

        if(playServicesManager != null)
        {
          playServicesManager.GameEnded(score);
        }
      }
    }  
    else
    {
      bestScoreLabel.text = score.ToString();
      PlayerPrefs.SetInt(HIGH_SCORE_KEY, score);
      GameObject.FindGameObjectWithTag("PlayServices").GetComponent<PlayServicesManager>().GameEnded(score);
    }       
  }

  public void ShowDoublePoints(bool show)
  {
    doublePointsLabel.enabled = show;
  }


}
