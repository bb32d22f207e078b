/*
 * Shows the game-over panel when shield energy runs out. It freezes play, plays the game-over
 * sound, shows the one-based wave number and asks ScoreController to finish the score. Restart
 * hides the panel and reloads through GameController.
 */
using UnityEngine;

public class GameOverScreen : MonoBehaviour {

	public GameObject gameOverScreen;
	public ScoreController scoreController;
	public GameController gameController;

	private bool isActive;

	public UILabel waveNumber;
	public UISprite leaderboardIcon;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Escape hides the panel; GameController shows its quit dialog on the same key.
		if (Input.GetKeyDown (KeyCode.Escape) && isActive) {
			isActive = false;
			gameOverScreen.SetActive(false);
		}
	}

	public void StartGameOverScreen() {
		ShowGameOverScreen (true);

		Time.timeScale = 0;
		
		AudioCenter.PlaySound (AudioCenter.Sounds.GameOver);
		
		waveNumber.text = (GameParameters.Wave + 1).ToString();

		CheckScore ();
	}

	public void ShowGameOverScreen(bool show) {
		gameOverScreen.SetActive (show);
		leaderboardIcon.enabled = show;
		isActive = show;
	}

	void CheckScore() {
		scoreController.GameEnded ();
	}

	public void Restart () {
		gameOverScreen.SetActive (false);
		isActive = false;
		gameController.RestartGame ();
	}
}
