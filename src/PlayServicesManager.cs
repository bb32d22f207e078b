/*
 * Handles sign-in, achievements and the leaderboard through the Google Play Games plugin and
 * Unity's Social API. Awake keeps the object across scene loads and activates PlayGamesPlatform
 * before Start tries to authenticate. The sign-in callbacks swap the icon sprite and write a
 * status line into the optional errorLabel. Game code calls UpdateWave, UpdateEnemiesDestroyed and
 * GameEnded as counters in GameParameters change. The bestScore field carries the last reported
 * score to OnLeaderBoardClick, so it can be sent again after a late sign-in.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using GooglePlayGames.BasicApi;


public class PlayServicesManager : MonoBehaviour {

  public UISprite playServicesIcon;
  public UILabel errorLabel;

  private int bestScore = 0;


  private string WaveFiveId = "ACHIEVEMENT_WAVE_FIVE_ID";
  private string WaveEightId = "ACHIEVEMENT_WAVE_EIGHT_ID";
  private string WaveTenId = "ACHIEVEMENT_WAVE_TEN_ID";
  private string TenInRow = "ACHIEVEMENT_TEN_IN_ROW_ID";
  private string TwentyInRow = "ACHIEVEMENT_TWENTY_IN_ROW_ID";
  private string ThirtyInRow = "ACHIEVEMENT_THIRTY_IN_ROW_ID";
  private string HoundredPlanes = "ACHIEVEMENT_HUNDRED_PLANES_ID";

  void Awake() 
  {
    bestScore = 0;
    DontDestroyOnLoad(gameObject);
    // Activate makes PlayGamesPlatform the Social.Active implementation, which the casts to
    // PlayGamesPlatform further down depend on.
    PlayGamesPlatform.Activate();
    PlayGamesPlatform.DebugLogEnabled = false;
  }	

	// Use this for initialization
  void Start () 
  {
    if(!PlayGamesPlatform.Instance.IsAuthenticated())
    {
      PlayGamesPlatform.Instance.Authenticate((success)=>
      {
        if (success) 
        {
          playServicesIcon.spriteName = "play_games-512";
          if(errorLabel != null)
          {
            errorLabel.text = "success to connect play services";
          }
        } 
        else 
        {
          if(errorLabel != null)
          {
            errorLabel.text = "failed to connect play services";
          }
        }

      }, true);
    }
	}

  


    public void OnPlayServicesClick()
    {
        // The button toggles: it signs in when signed out, and otherwise signs out and shows the
        // disabled icon.
        if (!Social.localUser.authenticated)
        {
            SignInToGooglePlay();
        }
        else
        {
            try
            {
                ((PlayGamesPlatform)Social.Active).SignOut();
                playServicesIcon.spriteName = "play_games_dis-512";
            }
            catch(Exception e)
            {
                if(errorLabel != null)
                {
                    errorLabel.text = e.ToString();
                }
            }
        }
    }

    private void SignInToGooglePlay()
    {
        try
        {
          Social.localUser.Authenticate((success)=>
          {
            if (success) 
            {
              playServicesIcon.spriteName = "play_games-512";
              if(errorLabel != null)
              {
                errorLabel.text = "success to connect play services";
              }
            } 
            else 
            {
              if(errorLabel != null)
              {
                errorLabel.text = "failed to connect play services";
              }
            }
          });       
        }
        catch (Exception e)
        {
            if (errorLabel != null)
            {
                errorLabel.text = e.ToString();
            }
        }

    }
      

    public void UpdateWave()
    {
        // Adds one to GameParameters.Wave before matching, so Wave 4 matches case 5; any other
        // result reports nothing.
        int wave = GameParameters.Wave + 1; 
      switch(wave)
      {
          case 5:
              // A progress of 100 reports the achievement as fully unlocked.
              Social.ReportProgress (WaveFiveId, 100.0f, (bool success) => {});
              break;
          case 8:
              Social.ReportProgress (WaveEightId, 100.0f, (bool success) => {});
              break;
          case 10:
              Social.ReportProgress (WaveTenId, 100.0f, (bool success) => {});
              break;

          default : break;
      }
    }

  public void UpdateEnemiesDestroyed()
  {
    // Adds 10 steps to the incremental achievement each time the counter lands on a multiple of
    // 10, so counters 10, 20 and 30 each add 10.
    if(GameParameters.DestroyedEnemiesCounter % 10 == 0)
    {
      ((PlayGamesPlatform)Social.Active).IncrementAchievement(HoundredPlanes, 10, (bool success) => {});
    }
    UpdateStreak();
  }

  private void UpdateStreak()
  {
    // Only the exact streak values 10, 20 and 30 report, so each one counts as the streak passes
    // through it.
    switch(GameParameters.Streak)
    {
        case 10:
              Social.ReportProgress (TenInRow, 100.0f, (bool success) => {});
          break;
      case 20:
              Social.ReportProgress (TwentyInRow, 100.0f, (bool success) => {});
          break;
      case 30:
              Social.ReportProgress (ThirtyInRow, 100.0f, (bool success) => {});
          break;

        default : break;
    }
  }

  public void GameEnded(int score)
  {
    // The score is kept even when it is 0 or below, but only a positive score goes to the
    // leaderboard.
    bestScore = score;
    if(bestScore > 0)
    {
      Social.ReportScore(bestScore, "LEADERBOARD_ID", (bool success) => {});
    }
  }

  public void OnLeaderBoardClick()
  {
    AudioCenter.PlaySound(AudioCenter.Sounds.Button_Click);
    // When not signed in, it authenticates first and opens the leaderboard only on success, after
    // sending the remembered bestScore.
    if(!PlayGamesPlatform.Instance.IsAuthenticated())
    {
      try
      {
        Social.localUser.Authenticate((success) => 
        {
          if(success)
          {
            if(bestScore > 0)
            {
              Social.ReportScore(bestScore, "LEADERBOARD_ID", (bool suc) => {});
            }

            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID");
          }
        });
      }
      catch(Exception e)
      {
        if(errorLabel != null)
        {
          errorLabel.text = e.ToString();
        }
      }
    }
    else
    {
      ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID");
    }
  }
}
