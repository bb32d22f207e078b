/*
 * Spawns enemy airplanes into four horizontal lanes on a timer and raises the difficulty as waves
 * advance. The spawn loop picks a trail, a double or a single spawn by percentage chances. Each
 * plane holds a slot in its Lane until it reports being destroyed or leaving the screen, and those
 * reports are forwarded as this controller's own events. UpdateProgress, called on each new wave,
 * adjusts delay, chances and the shared speed and enemy counts.
 */
using UnityEngine;
using System.Collections;

public class EnemiesController : MonoBehaviour {

	public delegate void EnemyDestroyed(Vector3 position, int points, float energyWorth);
	public event EnemyDestroyed OnEnemyDestroyed;

	public delegate void EnemyOutOfScreen();
	public event EnemyOutOfScreen OnEnemyOutOfScreen;

	private const int NUM_LANES = 4;

	public GameObject airplanePrefab;
	public GameObject trailerPlanePrefab;

	private float spawnDelay = 2;

	private float[] lanesHeight = new float[NUM_LANES];
	private Lane[] lanes = new Lane[NUM_LANES];

	private float chanceForTrail;
	private float chanceForDoubleSpawn;
	private float chanceForBomb;

	private bool stoppedCorutines;

	void Awake () {
		
	}

	// Use this for initialization
	void Start () {
		chanceForTrail = 0;
		chanceForDoubleSpawn = 0;
		chanceForBomb = 0;
		
		spawnDelay = 2;
		stoppedCorutines = false;
		
		float heightUnit = ScreenParameters.GetHeightUnit ();

		float y1 = heightUnit * 3f;

		float deltaY = heightUnit * 1.75f;

		for (int i = 0; i < NUM_LANES; i++) {
			// With a height unit of 100, the lanes sit at y -300, -475, -650 and -825.
			lanesHeight [i] = -(y1 + deltaY * i);
			lanes [i] = new Lane ();
		}

		StartCoroutine(SpawnEnemies ());
	}

	IEnumerator SpawnEnemies() {
		while (!GameParameters.GameOver) {
			// While paused or showing a wave message, it yields WaitForSeconds(0) and rechecks on
			// a later frame without spawning.
			if (!GameParameters.GamePaused && !GameParameters.MessageDisplayed) {
				Spawn();
				yield return new WaitForSeconds(spawnDelay);
			} else yield return new WaitForSeconds(0.0f);
		}
	}

	void Spawn() {
		// Chances are percentages compared with Random.Range(0, 100), which returns 0 to 99. A
		// trail is tried before a double spawn.
		if (IsTrailSpawn())
			StartCoroutine(CreateTrail(2));
		else if (IsDoubleSpawn())
			StartCoroutine(DoubleSpawn());
		else SpawnRandomSide ();
	}

	void Update() {
		if (GameParameters.GameOver && !stoppedCorutines) {
			StopAllCoroutines ();
			
			stoppedCorutines = true;
		}
	}

	public void UpdateProgress() {
		// Keyed on Wave + 1 after GameController has already incremented Wave, so each case
		// applies when the wave shown with that number begins. The delay cuts add up: from 2 s
		// they total 1.1 s, leaving 0.9 s from wave 9 on.
		switch (GameParameters.Wave + 1) {
		case 2:
			GameParameters.MinEnemiesOnScreen++;
			chanceForBomb = 30;
			break;
		case 3:
			spawnDelay -= 0.3f;
			GameParameters.SpeedFactor += 0.1f;
			break;
		case 4:
			spawnDelay -= 0.2f;
			GameParameters.SpeedFactor += 0.1f;
			chanceForBomb = 40;
			break;
		case 5:
			spawnDelay -= 0.2f;
			GameParameters.SpeedFactor += 0.1f;
			chanceForDoubleSpawn = 10;
			GameParameters.MinEnemiesOnScreen++;
			break;
		case 6:
			spawnDelay -= 0.1f;
			chanceForDoubleSpawn = 15;
			GameParameters.SpeedFactor += 0.1f;
			break;
		case 7:
			spawnDelay -= 0.1f;
			chanceForTrail = 10;
			chanceForBomb = 45;
			GameParameters.SpeedFactor += 0.1f;
			break;
		case 8:
			spawnDelay -= 0.1f;
			GameParameters.SpeedFactor += 0.1f;
			chanceForDoubleSpawn = 15;
			GameParameters.MinEnemiesOnScreen++;
			break;
		case 9:
			spawnDelay -= 0.1f;
			chanceForTrail = 20;
			chanceForDoubleSpawn = 30;
			chanceForBomb = 50;
			GameParameters.SpeedFactor += 0.1f;
			break;
		case 10:
			chanceForDoubleSpawn = 40;
			chanceForTrail = 0;
			chanceForBomb = 60;
			GameParameters.SpeedFactor += 0.1f;
			break;
		case 11:
			chanceForTrail = 20;
			GameParameters.SpeedFactor += 0.1f;
			break;
		case 12:
			chanceForTrail = 0;
			chanceForDoubleSpawn = 55;
			chanceForBomb = 75;
			GameParameters.SpeedFactor += 0.1f;
			break;
		case 13:
			chanceForDoubleSpawn = 60;
			chanceForBomb = 85;
			GameParameters.SpeedFactor += 0.1f;
			break;
		case 14:
			chanceForDoubleSpawn = 65;
			chanceForBomb = 95;
			GameParameters.SpeedFactor += 0.1f;
			break;
		default:
			// SpeedFactor reaches about 1.2 after the twelve increments of waves 3 to 14. After
			// that it only grows while below 1.2, and double-spawn chance rises by 5 per wave up
			// to 95.
			if (GameParameters.SpeedFactor < 1.2f)
				GameParameters.SpeedFactor += 0.1f;
			if (chanceForDoubleSpawn < 95) chanceForDoubleSpawn += 5;
			break;
		}

		GameParameters.MinEnemiesOnScreen = Mathf.Clamp (GameParameters.MinEnemiesOnScreen, 1, 4);
	}

	int GetFreeLane(){
		bool done = false;
		int freeLane = -1;

		// Accepts only a lane with both slots empty. It gives up after 30 random draws and returns
		// -1, so callers skip the spawn.
		for (int i = 0; i < 30 && !done; i++) {
			int l = Random.Range (0, NUM_LANES);

			done = lanes [l].IsFree ();

			if (done) {
				freeLane = l;
				break;
			}
		}

		return freeLane;
	}

	void SpawnRandomSide(){
		int direction = GetRandomDirection ();

		int l = GetFreeLane ();

		if (l > -1) {
			CreateEnemy (GameParameters.EnemyTypes.Airplane, l, lanesHeight [l], direction);
		}
	}

	int GetRandomDirection(){
		// Integer Random.Range excludes the upper bound, so d is -1 or 0, and 0 becomes 1.
		int d = Random.Range (-1, 1);

		if (d == 0)
			d++;

		return d;
	}

	void CreateEnemy(GameParameters.EnemyTypes type, int lane, float height, int direction){
		GameObject enemy = null;

		lanes [lane].AddEnemy ();
		// Counted once per plane made, as each is uncounted once when destroyed or out of screen.
		GameParameters.EnemiesOnScreen++;

		float enemyWidth = 0;

		switch (type) {
		case GameParameters.EnemyTypes.Airplane:
			enemy = Instantiate (airplanePrefab) as GameObject;

			enemyWidth = enemy.GetComponent<AirPlane>().GetWidth();

			enemy.GetComponent<AirPlane>().Init(direction, lane, IsPlaneArmed());

			break;
		}

		float rotationY = 0;

		if (direction == -1)
			rotationY = -180;

		enemy.GetComponent<FlyingObject> ().OnDestroyed += HandleOnDestroyed;
		enemy.GetComponent<FlyingObject> ().OnOutOfScreen += HandleOnOutOfScreen;

		enemy.transform.parent = transform.parent;
		enemy.transform.localScale = Vector3.one;

		enemy.transform.localRotation = Quaternion.Euler (new Vector3(0, rotationY, 0));

		// Direction 1 places the plane half its width beyond GetLeftX. Direction -1 mirrors that
		// point to the other side, so each plane starts beyond the edge behind it.
		enemy.transform.localPosition = new Vector3 (direction * (ScreenParameters.GetLeftX () - enemyWidth/2), height);
	}

	bool IsPlaneArmed() {
		return Random.Range (0, 100) <= chanceForBomb;
	}

	bool IsTrailSpawn(){
		return Random.Range (0, 100) <= chanceForTrail;
	}

	bool IsDoubleSpawn(){
		return Random.Range (0, 100) <= chanceForDoubleSpawn;
	}

	IEnumerator CreateTrail(int num){
		int direction = GetRandomDirection ();
		
		int l = GetFreeLane ();
		
		if (l > -1) {
			// The first num - 1 planes go into one lane and direction, 1.1 s apart. The lane's
			// second slot holds the follower, so num = 2 fills the lane exactly.
			for (int i = 0; i < num - 1; i++) {
				CreateEnemy (GameParameters.EnemyTypes.Airplane, l, lanesHeight [l], direction);

				yield return new WaitForSeconds(1.1f);
			}
			
			CreateEnemy (GameParameters.EnemyTypes.Airplane, l, lanesHeight [l], direction);
		}
	}

	IEnumerator DoubleSpawn() {
		// Two separate single spawns a second apart; either one is skipped if no free lane is
		// found.
		SpawnRandomSide ();

		yield return new WaitForSeconds (1);

		SpawnRandomSide ();
	}
	void HandleOnDestroyed (Transform transform, int points, int lane, float energy)
	{
		// Frees the plane's lane slot, then passes its world position, points and energy on to
		// listeners.
		lanes [lane].RemoveEnemy ();

		OnEnemyDestroyed (transform.position, points, energy);
	}

	void HandleOnOutOfScreen (Transform transform, int lane)
	{
		lanes [lane].RemoveEnemy ();

		OnEnemyOutOfScreen ();
	}
}
