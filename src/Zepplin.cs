/*
 * Flies a zeppelin sideways across the screen while it bobs up and down, playing an entrance sound
 * whose volume follows the NGUI effects volume. A hit reports the kill through InvokeOnDestroyed,
 * stops the sound and spawns an explosion animation that is destroyed when it finishes. Leaving
 * the screen deactivates and destroys the zeppelin without a report.
 */
using UnityEngine;

public class Zepplin : FlyingObject {

	private float ySpeed = 25;
  private long ctr = 0;
	private float cosY = 0;
	private long timer = 0;

  private AudioSource enterSoundSource;

  public GameObject explosionPrefab;

  private GameObject explosion;

  public void Init(int dir)
  {
    myWidth = myBG.width;   
    speed = 250.0f; 
    lane = -1;
    direction = dir;
    isActive = true;
    enterSoundSource = GetComponent<AudioSource>();
    enterSoundSource.Play();
  }

	void Update () 
	{
		timer += 1;
		// Every 10th Update call, ctr goes up by one and cosY becomes 8 times the cosine of ctr %
		// 180 in radians, a value between -8 and 8 that scales the vertical step.
		if(timer % 10 == 0)
		{
			ctr = ctr + 1;
			cosY = Mathf.Cos(ctr % 180) * 8;
		}

    if(isActive && !GameParameters.GamePaused && !GameParameters.GameOver)
    {
      float newX = transform.localPosition.x + speed * direction * Time.deltaTime;        
		transform.localPosition = new Vector3(newX, transform.localPosition.y + (cosY *ySpeed * Time.deltaTime));        
      CheckScreenBounderis();
      CheckGameVolume();
    }
    else if(enterSoundSource != null && enterSoundSource.isPlaying)
    {
      enterSoundSource.Stop();
    }	
	}

  private void CheckGameVolume()
  {
    if(enterSoundSource != null && NGUITools.soundVolume != enterSoundSource.volume)
    {
      enterSoundSource.volume = NGUITools.soundVolume;  
    }
  }

  // called by the bullet when hit
  public override void Hit (int damage, Vector3 pointOfContact)
  {    
    hitsToKill--;

    explosion = (GameObject)Instantiate(explosionPrefab, transform.position, Quaternion.identity);
    explosion.transform.parent = transform.parent;
    explosion.transform.localScale = new Vector3(0.25f, 0.25f);
    // Captures the explosion in a local, so the finished handler destroys this one even if a later
    // hit reassigns the explosion field.
    GameObject finished = explosion;
    explosion.GetComponent<UISpriteAnimation>().OnAnimationFinished += () => HandleExplostionFinished(finished);

    if(enterSoundSource != null)
    {
      enterSoundSource.Stop();
    }

    AudioCenter.PlaySound(AudioCenter.Sounds.ZeppelinHit);

    InvokeOnDestroyed(transform.localPosition, myPoints, lane, energyWorth);     
  }

  void HandleExplostionFinished (GameObject finished)
  {
    Destroy(finished);
  }

  public override void OutOfScreenBounderis()
  {
    isActive = false;  
    Destroy(gameObject);
  }

  public float GetHeight()
  {
    return myBG.height;
  }

  public float GetWidth()
  {
    return myBG.width;
  }
}
