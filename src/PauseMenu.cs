/*
 * Drives the pause overlay and the sound and effects toggles. PauseButtonClicked switches between
 * StartPause and FinishPause using the shared GameParameters.GamePaused flag, then raises
 * OnGamePaused with the new state. StartPause freezes play by setting Time.timeScale to 0 and
 * reloads both toggle states from PlayerPrefs. The toggle methods write their new state back to
 * the same keys. OnApplicationPause sends a backgrounded app through the same button path.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public delegate void GamePausedEvent(bool pause);
	public event GamePausedEvent OnGamePaused;
  private const string SOUND_ON_KEY = "SOUND_ON";
  private const string EFFECTS_ON_KEY = "EFFECTS_ON";

  public GameController gameController;

  public UISprite soundIcon;
	public UISprite effectsIcon;
  public UISprite pauseButton;
  public UISprite leaderBoardButton;
  public GameObject pauseScreen;

  private bool isActive = false;
  private string pauseSpriteName = "Pause Btn-16";
  private string playSpriteName = "Play Btn-16";

  private int soundOn = 1;
  private int effectsOn = 1;

	void Update () {
	
		if ( Input.GetKeyDown(KeyCode.Escape) )
		{
      if(isActive)
      {
        isActive = false;
          pauseButton.spriteName = pauseSpriteName;
          pauseScreen.SetActive(false);
      }
		}
	}

	public void PauseButtonClicked()
	{
    // While the quit dialog is up or the game is over, clicks do nothing: no click sound and no
    // change to the pause state.
    if(gameController.IsQuitDialogOn() || GameParameters.GameOver)
      return;
		
		AudioCenter.PlaySound(AudioCenter.Sounds.Button_Click);
		
		if (GameParameters.GamePaused)
		{
			FinishPause();
			OnGamePaused (false);
		}
		else
		{
			StartPause();
			OnGamePaused (true);
		}
	}
	
	
	public void StartPause()
	{
    isActive = true;
    pauseButton.spriteName = playSpriteName;
    pauseScreen.SetActive(true);
		GameParameters.GamePaused = true;
		Time.timeScale = 0;

    leaderBoardButton.enabled = true;

    // Both settings default to 1 (on) when nothing is stored yet, so the first pause shows the
    // sound and fx icons.
    soundOn = PlayerPrefs.GetInt(SOUND_ON_KEY, 1);
    soundIcon.spriteName = soundOn == 1 ? "Sound Btn-16" : "Mute Btn-16";

    effectsOn = PlayerPrefs.GetInt(EFFECTS_ON_KEY, 1);
    effectsIcon.spriteName = effectsOn == 1 ? "fx Btn-16" : "No fx Btn-16";
	}
	
	public void FinishPause()
	{
    leaderBoardButton.enabled = false;
    isActive = false;
		pauseButton.spriteName = pauseSpriteName;
		GameParameters.GamePaused = false;
    pauseScreen.SetActive(false);
		Time.timeScale = 1;
	}
	
	public void ToggleSound()
	{
    if(soundOn == 1)
    {
      soundOn = 0;
      gameController.StopMusic();
    }
    else
    {
      soundOn = 1;
      gameController.PlayMusic();
    }
    soundIcon.spriteName = soundOn == 1 ? "Sound Btn-16" : "Mute Btn-16";
    PlayerPrefs.SetInt(SOUND_ON_KEY, soundOn);
	}

  public void ToggleEffects()
  {
    if(effectsOn == 1)
    {
      effectsOn = 0;
      NGUITools.soundVolume = 0;
    }
    else
    {
      effectsOn = 1;
      NGUITools.soundVolume = 1;
    }
    effectsIcon.spriteName = effectsOn == 1 ? "fx Btn-16" : "No fx Btn-16";
    PlayerPrefs.SetInt(EFFECTS_ON_KEY, effectsOn);
  }

  private void OnApplicationPause(bool pause)
  {
    // Only acts when the game is not already paused, because PauseButtonClicked on a paused game
    // would resume it instead.
    if(pause && !GameParameters.GamePaused)
    {
      PauseButtonClicked();
    }
  }
}
