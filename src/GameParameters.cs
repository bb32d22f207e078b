/*
 * Holds the game's shared mutable state as statics: wave index and timing, bullet count, enemy
 * counts, speed factor, streak, kill counter, bonus flags, and the pause, game-over and message
 * flags. Controllers read and write it directly. It persists across scene reloads, which is why
 * GameController.RestartGame resets it field by field.
 */
using UnityEngine;

public class GameParameters {

	/// <summary>
	/// Cap on Wave; GameController stops advancing waves once it is reached.
	/// </summary>
	public const int NUM_WAVES = 1000;
	public static int WAVE_TIME = 10;
	public static int ScoreMultiply = 1;

	public static int NumOfBullets = 1;
	public static float BulletCoolDownTime = 0.2f;

	/// <summary>
	/// Zero-based: 0 is shown to the player as wave 1.
	/// </summary>
	static int waveNumber;
	static int enemiesOnScreen;
	static int minEnemiesOnScreen = 1;
	static int maxEnemiesOnScreen = 1;

	/// <summary>
	/// Starts at 0 and grows by 0.1 per wave in EnemiesController.UpdateProgress.
	/// </summary>
	static float speedFactor;

	static int destroyedEnemiesCounter;

	static int streak;

	static bool messageDisplayed;

	static bool invulnerable;
	static bool superBullets;

	public static bool GameOver {get;set;}
	public static bool GamePaused {get;set;}

	public enum EnemyTypes {
		Airplane,
		TrailerPlane
	}

	public enum BonusTypes {
		DOUBLE_POINTS,
		INVULNERABLE,
		EXTRA_SHOT,
		SLOW_MOTION,
		POINTS_ACCUMELATOR,
		SUPER_BULLETS
	}

	/// <summary>
	/// Only constructing an instance resets these two flags; the other statics keep their values.
	/// </summary>
	public GameParameters(){
		GameOver = false;
		GamePaused = false;
	}

	public static int Wave {
		get {
			return waveNumber;
		} 
		set {
			waveNumber = value;
		}
	}
	public static int EnemiesOnScreen{
		get{ return enemiesOnScreen;}
		set{ enemiesOnScreen = value;}
	}
	public static int MinEnemiesOnScreen{
		get{ return minEnemiesOnScreen;}
		set{ minEnemiesOnScreen = value;}
	}
	public static int MaxEnemiesOnScreen{
		get{ return maxEnemiesOnScreen;}
		set{ maxEnemiesOnScreen = value;}
	}

	public static bool MessageDisplayed{
		get {return messageDisplayed;}
		set {messageDisplayed = value;}
	}

	public static bool Invulnerable {
		get {return invulnerable;}
		set {invulnerable = value;}
	}

	public static bool SuperBullets {
		get {return superBullets;}
		set {superBullets = value;}
	}

	public static int DestroyedEnemiesCounter {
		get {
			return destroyedEnemiesCounter;
		} 
		set {
			destroyedEnemiesCounter = value;
		}
	}

	public static float SpeedFactor {
		get {
			return speedFactor;
		} 
		set {
			speedFactor = value;
		}
	}

	public static int Streak {
		get {
			return streak;
		} 
		set {
			streak = value;
		}
	}
}
