/*
 * Moves a plane sideways across its lane, drops at most one bomb, and on each hit spawns an
 * explosion and reports scaled points through the base class. Init must run first, because it sets
 * speed, lane and direction and turns on isActive. The bomb is a BombTarget started with the
 * plane's signed horizontal speed.
 */
using UnityEngine;

public class AirPlane : FlyingObject {
	
	private bool fired;
	public GameObject bombPrefab;
	public GameObject explosionPrefab;
	private GameObject explosion;
	public UISprite bombBg;
	private float currentSpeed;
	private float collisionLocationUnit = 0.1f;
	
	public void Init(int dir,int myLane,bool hasBomb)
	{
		myWidth = myBG.width;
		speed = 220;
		myPoints = 10;
		energyWorth = 0.06f;
		lane = myLane;
		direction = dir;
		
		// Speed scales with the global factor: with SpeedFactor 0.5 it is 220 + 110 = 330 units
		// per second, and direction later gives it a sign.
		currentSpeed = speed + (speed * GameParameters.SpeedFactor);
		// A plane without a bomb is marked as already fired, so Fire never spawns one, and its
		// bomb icon is hidden.
		if(!hasBomb)
		{
			fired = true;
			bombBg.enabled = false;
		}
		isActive = true;
	}
	
	void Update()
	{
		if (isActive && !GameParameters.GamePaused && !GameParameters.GameOver) 
		{
			float x = this.transform.localPosition.x + (currentSpeed*direction * Time.deltaTime);
			this.transform.localPosition = new Vector3(x,this.transform.localPosition.y);
			CheckScreenBounderis();
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// Any collider whose name contains "trigger", in any letter case, releases the bomb; the
		// fired flag keeps it to one drop.
		if(collider.gameObject.name.ToLower().Contains("trigger"))
		{
			Fire();
		}
	}
	
	void Fire()
	{
		if(!fired && !GameParameters.GameOver)
		{
			bombBg.enabled = false;
			fired = true;
			GameObject newBomb = Instantiate(bombPrefab, Vector3.zero,Quaternion.identity) as GameObject; //create bomb
			
			BombTarget bomb = newBomb.GetComponent<BombTarget>();
			newBomb.transform.parent = GameObject.FindGameObjectWithTag("BombsPanel").transform;
			newBomb.transform.localScale = Vector3.one;
			newBomb.transform.position = this.transform.position;
			// The bomb's fall starts from the plane's local y shifted by the top edge less 30, at
			// z 1.
			Vector3 planePosition = new Vector3(this.transform.localPosition.x,this.transform.localPosition.y + ScreenParameters.GetTopY() - 30,1);
			bomb.Init(planePosition, currentSpeed*direction);
		}
	}
	
	public override void Hit(int damage, Vector3 pointOfContact)
	{
		hitsToKill--;
		float contactDistance = 0;
		int calculatedPoints = myPoints;
		// The distance is positive when the contact is behind the center along the flight
		// direction. With 10 points, a contact 0.2 ahead gives -0.2 and 20 points, 0.2 behind
		// gives 5, and anything within 0.1 either way keeps 10.
		if(direction == 1)
		{
			contactDistance = this.transform.position.x - pointOfContact.x;
		}else{
			contactDistance = (pointOfContact.x - this.transform.position.x);
		}
		
		if(contactDistance < -collisionLocationUnit)
		{
			calculatedPoints = myPoints * 2;
		}else if(contactDistance > collisionLocationUnit)
		{
			calculatedPoints = myPoints / 2;
		}
		
		Vector3 pos = new Vector3(transform.position.x,transform.position.y, - 1);
		explosion = Instantiate(explosionPrefab,pos, Quaternion.identity) as GameObject; //create explosion
		explosion.transform.parent = this.transform.parent;
		explosion.transform.localScale = new Vector3(0.25f,0.25f);
		// The local copy lets each handler destroy its own explosion, even after the field points
		// to a newer one.
		GameObject finished = explosion;
		explosion.GetComponent<UISpriteAnimation>().OnAnimationFinished += () => HandleExplostionFinished(finished);
		AudioCenter.PlaySound(AudioCenter.Sounds.Plane_Explodes);
		InvokeOnDestroyed(this.transform.localPosition,calculatedPoints,lane,energyWorth);

	}
	
	void HandleExplostionFinished (GameObject finished)
	{
		Destroy(finished);

	}
	
	public float GetHeight()
	{
		return myBG.height;
	}
	
	public float GetWidth()
	{
		return myBG.width;
	}
	
	public override void OutOfScreenBounderis ()
	{
		isActive = false;
		InvokeOutOfScreen(lane);
	}

}
