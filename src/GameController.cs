/*
 * Runs a game session. Awake wires cannon, enemy, bonus, pause and shield events, and Update turns
 * screen taps into cannon shots. Waves advance on a timer, and kills and misses feed score,
 * streak, shield energy and bonus timing. Most shared state goes through GameParameters statics,
 * and pausing or game over freezes play through Time.timeScale. The quit dialog and the game-over
 * screen share the Escape key and restore each other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

	private const int MaxEnemiesForBonus = 11;
	private const int MinEnemiesForBonus = 5;

	public Cannon cannon;

	public GameObject quitDialog;
	private bool quitDialogOn;

	public PauseMenu pauseMenu;
	public EnemiesController enemiesController;
	public ScoreController scoreController;
	public BonusController bonusController;
	public GameOverScreen gameOverScreen;
	public Shield shield;
	public ShieldEnergy shieldEnergy;

	public DisplayMessage displayWave;
	public DisplayMessage displayMessage;

	private int bonusCountdown;

	private bool pressToShoot;

	public PlayServicesManager playServicesManager;

	void Awake () {
		cannon.OnBulletOutOfScreen += HandleBulletOutOfScreen;

		shieldEnergy.OnGameOver += HandleOnGameOver;

		pauseMenu.OnGamePaused += HandleOnGamePaused;

		enemiesController.OnEnemyDestroyed += HandleOnEnemyDestroyed;
		enemiesController.OnEnemyOutOfScreen += HandleOnOutOfScreen;

		bonusController.OnBonusCollected += HandleBonusCollected;
		bonusController.OnBonusEnded += HandleBonusEnded;

		PlayMusic ();
	}

	/// <summary>
	/// GameParameters fields are static and survive LoadLevel, so they are reset here before the
	/// scene reloads. timeScale is restored because game over and pausing set it to 0.
	/// </summary>
	public void RestartGame() {
		GameParameters.GameOver = false;
		GameParameters.GamePaused = false;

		GameParameters.Wave = 0;
		GameParameters.NumOfBullets = 1;
		GameParameters.EnemiesOnScreen = 0;
		GameParameters.MinEnemiesOnScreen = 1;
		GameParameters.MaxEnemiesOnScreen = 1;
		GameParameters.Streak = 0;
		GameParameters.DestroyedEnemiesCounter = 0;
		GameParameters.SpeedFactor = 0;
		GameParameters.WAVE_TIME = 10;
		GameParameters.SuperBullets = false;
		GameParameters.Invulnerable = false;
		GameParameters.ScoreMultiply = 1;
		shieldEnergy.StreakCleared ();

		Time.timeScale = 1;
		
		Application.LoadLevel ("Game");
	}
	
	// Use this for initialization
	void Start () {
		DisplayWaveMessage ();
		
		InitNextBonus ();

		StartCoroutine (WaveProgress ());
	}

	void Update() {
		if (Input.GetMouseButtonDown(0) && !IsQuitDialogOn()) {
			Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);

			RaycastHit hit;

			Physics.Raycast(ray, out hit);

			// Taps on the pause button or a bonus do not shoot. A hit on any other collider keeps
			// the previous pressToShoot value, and a tap that hits nothing shoots.
			if (hit.collider != null) {
				string name = hit.collider.gameObject.name;

				switch (name) {
				case "PauseButton":
					pressToShoot = false;
					break;
				case "Bonus(Clone)":
					pressToShoot = false;
					break;
				default:
					break;
				}
			} else {
				pressToShoot = true;
			}

			if (pressToShoot)
				cannon.Shoot (Input.mousePosition);
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			// At game over, Escape swaps the game-over screen for the quit dialog instead of
			// pausing.
			if(!GameParameters.GameOver) {
				GameParameters.GamePaused = true;
				Time.timeScale = 0;
				StopMusic();
			} else gameOverScreen.ShowGameOverScreen(false);

			ShowQuitDialog(true);
		}
	}

	void ShowQuitDialog(bool show) {
		quitDialogOn = show;
		quitDialog.SetActive (show);
	}

	public bool IsQuitDialogOn() {
		return quitDialogOn;
	}

	public void UserManualQuit() {
		Application.Quit ();
	}

	public void UserCanceledQuit() {
		AudioCenter.PlaySound (AudioCenter.Sounds.Button_Click);

		GameParameters.GamePaused = false;
		HandleOnGamePaused(false);

		Time.timeScale = 1;

		ShowQuitDialog (false);

		// Cancelling after game over brings back the frozen game-over screen; the PlayMusic call
		// above does nothing then.
		if (GameParameters.GameOver) {
			Time.timeScale = 0;
			gameOverScreen.ShowGameOverScreen (true);
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so a pause with timeScale 0 stops the wave clock. WAVE_TIME
	/// is read as each wait starts: the first wave lasts 10 s, then UpdateWave sets 13 s for wave
	/// 2.
	/// </summary>
	IEnumerator WaveProgress () {
		yield return new WaitForSeconds (GameParameters.WAVE_TIME);

		if (GameParameters.Wave < GameParameters.NUM_WAVES) {
			// Set before the wave message so enemy spawning stops until DisplayMessage clears the
			// flag three seconds later.
			GameParameters.MessageDisplayed = true;

			UpdateWave ();

			StartCoroutine (WaveProgress ());
		}
	}

	void UpdateWave () {
		GameParameters.Wave++;

		// Wave is zero-based, so the case numbers match the wave shown to the player. Waves 8 and
		// 13 add a cannon bullet.
		switch (GameParameters.Wave + 1) {
			case 2:
				GameParameters.WAVE_TIME = 13;
				break;
			case 3:
				GameParameters.WAVE_TIME = 15;
				break;
			case 4:
				GameParameters.WAVE_TIME = 16;
				break;
			case 5:
				break;
			case 6:
				GameParameters.WAVE_TIME = 17;
				break;
			case 7:
				break;
			case 8:
				GameParameters.NumOfBullets++;
				AudioCenter.PlaySound (AudioCenter.Sounds.Bonus);
				displayMessage.DisplayMsg ("EXTRA BULLET");
				cannon.AddBullet ();
				break;
			case 9:
				GameParameters.WAVE_TIME = 20; break;
			case 13:
				GameParameters.NumOfBullets++;
				AudioCenter.PlaySound (AudioCenter.Sounds.Bonus);
				displayMessage.DisplayMsg ("EXTRA BULLET");
				cannon.AddBullet ();
				break;
			default:
				break;
		}

		enemiesController.UpdateProgress ();
		
		playServicesManager.UpdateWave();

		DisplayWaveMessage ();
	}

	void DisplayWaveMessage() {
		displayWave.DisplayMsg ("WAVE " + (GameParameters.Wave + 1));
	}

	void HandleOnEnemyDestroyed (Vector3 position, int points, float energy) {
		GameParameters.DestroyedEnemiesCounter++;
		
		bonusCountdown--;
		GameParameters.Streak++;
		playServicesManager.UpdateEnemiesDestroyed ();

		scoreController.UpdateStreak ();
		shieldEnergy.UpdateStreak ();
		
		CheckBonusState ();

		// Points are scaled by ScoreMultiply, which is 2 during a double points bonus.
		scoreController.UpdateScore (points * GameParameters.ScoreMultiply);
		shieldEnergy.UpdateEnergy (energy);
		
		GameParameters.EnemiesOnScreen--;
	}

	void HandleOnOutOfScreen () {
		GameParameters.EnemiesOnScreen--;
	}

	void HandleBulletOutOfScreen () {
		// A bullet leaving the screen counts as a miss and ends the streak.
		GameParameters.Streak = 0;

		scoreController.UpdateStreak ();
		shieldEnergy.StreakCleared ();
	}

	void HandleBonusCollected(GameParameters.BonusTypes type) {
		switch (type) {
		case GameParameters.BonusTypes.DOUBLE_POINTS:
			GameParameters.ScoreMultiply = 2;

			displayMessage.DisplayMsg("DOUBLE POINTS!");

			scoreController.ShowDoublePoints(true);
			break;
		case GameParameters.BonusTypes.INVULNERABLE:
			GameParameters.Invulnerable = true;
			
			shield.ShowStrongShield();

			displayMessage.DisplayMsg("INVULNERABLE!");
			break;
		case GameParameters.BonusTypes.SUPER_BULLETS:
			GameParameters.SuperBullets = true;
			
			displayMessage.DisplayMsg("SUPER BULLETS!");
			break;
		}
	}

	void HandleBonusEnded(GameParameters.BonusTypes type) {
		switch (type) {
		case GameParameters.BonusTypes.DOUBLE_POINTS:
			GameParameters.ScoreMultiply = 1;
			scoreController.ShowDoublePoints(false);
			break;
		case GameParameters.BonusTypes.INVULNERABLE:
			GameParameters.Invulnerable = false;
			shield.HideStrongShield();
			break;
		case GameParameters.BonusTypes.SUPER_BULLETS:
			GameParameters.SuperBullets = false;
			break;
		}
	}

	void InitNextBonus() {
		// Integer Random.Range excludes the maximum, so a zeppelin comes after 5 to 10 kills.
		bonusCountdown = Random.Range(MinEnemiesForBonus, MaxEnemiesForBonus);
	}

	void CheckBonusState() {
		if (bonusCountdown == 0) {
			InitNextBonus();

			bonusController.CreateZeppelin();
		}
	}

	void OnApplicationPause (bool pause) {
	}

	void HandleOnGameOver()
	{
		StopMusic ();

		GameParameters.GameOver = true;

		gameOverScreen.StartGameOverScreen ();
	}

	void HandleOnGamePaused (bool pause)
	{
		if (pause)
			StopMusic ();
		else PlayMusic ();
	}

	public void StopMusic() {
		GetComponent<AudioSource>().Pause();
	}

	public void PlayMusic() {
		// The sound setting comes from the PlayerPrefs key SOUND_ON, on by default, and music
		// never starts after game over.
		if (!GameParameters.GameOver && PlayerPrefs.GetInt ("SOUND_ON", 1) == 1)
			GetComponent<AudioSource> ().Play ();
	}
}
