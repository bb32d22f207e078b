/*
 * Drops a bomb along a parabola from a given origin, carrying the plane's horizontal speed, with a
 * fall sound that follows the game volume. Pause and game over stop the sound. Init must be called
 * before the bomb moves. A single Hit explodes and destroys it, a trigger contact only plays a
 * shield animation, and it is removed once it falls below the screen.
 */
using UnityEngine;

public class BombTarget : FlyingObject 
{	
	private const float WORLD_GRAVITY = 9.81f;

	private AudioSource bombFallSource;
	public GameObject explosionPrefab;
	private GameObject explosion;
	
	public GameObject hitShieldPrefab;
	private GameObject hitShield;
	
	private Vector3 origin = Vector3.zero;
	private float startTime;
	private float pauseTime;
	private float currentYspeed;
	private float ySpeed = 6;

	public void Init(Vector3 planePosition, float planeSpeed)
	{
		speed = planeSpeed;
		origin = planePosition;
		if(planeSpeed < 0)
		{
			// A bomb from a leftward-moving plane is turned 180 degrees around y so it faces its
			// direction of travel.
			this.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
		}

		currentYspeed = ySpeed + (ySpeed * GameParameters.SpeedFactor);
		hitsToKill = 1;
		isActive = true;
		startTime = Time.time;
		
		bombFallSource = GetComponent<AudioSource>();
		bombFallSource.Play();		
	}

	void Update () 
	{		
		if(isActive && !GameParameters.GamePaused && !GameParameters.GameOver)
		{
			// Fall distance grows with the square of unpaused time: with SpeedFactor 0,
			// currentYspeed is 6, so at 0.5 s the bomb is 9.81 × 0.25 × 36 ≈ 88 units below its
			// origin.
			float y = origin.y - (WORLD_GRAVITY * Mathf.Pow(Time.time - startTime - pauseTime,2f) * Mathf.Pow (currentYspeed,2f));
			this.transform.localPosition = new Vector3(this.transform.localPosition.x + (speed * Time.deltaTime), y);
			CheckGameVolume();
		}else{
			if(GameParameters.GamePaused)
			{
				// Paused time is taken off the elapsed time, so the fall resumes from where it
				// stopped.
				pauseTime += Time.deltaTime;
			}
			
			if(bombFallSource != null && bombFallSource.isPlaying)
			{
				bombFallSource.Stop();
			}
		}
		
		// This check runs even while paused or after game over, so a bomb below the screen is
		// removed either way.
		if(this.transform.localPosition.y < -Screen.height)
		{
			Destroy(this.gameObject);
		}
	}
	
	private void CheckGameVolume()
	{
		if(bombFallSource != null)
		{
			if(bombFallSource.volume != NGUITools.soundVolume)
			{
				bombFallSource.volume = NGUITools.soundVolume;
			}
		}
	}

	public override void Hit(int damage, Vector3 pointOfContact)
	{
		hitsToKill--;
		if(hitsToKill == 0)
		{
			if(bombFallSource != null)
			{
				bombFallSource.Stop();
			}
			AudioCenter.PlaySound(AudioCenter.Sounds.Bomb_Explodes);
			Vector3 pos = new Vector3(transform.position.x,transform.position.y, - 1);
			explosion = Instantiate(explosionPrefab,pos, Quaternion.identity) as GameObject; //create explosion
			explosion.transform.parent = this.transform.parent;
			explosion.transform.localScale = new Vector3(0.25f,0.25f);
			explosion.GetComponent<UISpriteAnimation>().OnAnimationFinished += HandleExplostionFinished;
			Destroy(this.gameObject);
		}
	}
	
	void HandleExplostionFinished ()
	{
		Destroy(explosion);
	}
	
	void HandleShieldHitFinished (GameObject finished)
	{
		Destroy(finished);
	}
	
	/// <summary>
	/// Any trigger contact stops the fall sound and plays a shield-hit effect; the bomb itself is
	/// not destroyed here.
	/// </summary>
	void OnTriggerEnter(Collider collider)
	{
		if(bombFallSource != null)
		{
			bombFallSource.Stop();
		}
		Vector3 pos = new Vector3(transform.position.x,transform.position.y, - 1);
		
		hitShield = Instantiate(hitShieldPrefab,pos, Quaternion.identity) as GameObject;
		hitShield.transform.parent = this.transform.parent;
		hitShield.transform.localScale = new Vector3(0.25f,0.25f);
		GameObject finished = hitShield;
		hitShield.GetComponent<UISpriteAnimation>().OnAnimationFinished += () => HandleShieldHitFinished(finished);
		

	}

	public override void OutOfScreenBounderis()
	{
		// Do Nothing
	}
}
