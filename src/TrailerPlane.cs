/*
 * Moves a two-life plane across the screen that drops one bomb when it reaches a trigger collider.
 * The first hit removes the child named trailer and shrinks the box collider to fit the remaining
 * plane. The next hit reports the kill through InvokeOnDestroyed with its points, lane and energy
 * worth. Leaving the screen reports a zero-value destruction instead.
 */
using UnityEngine;

public class TrailerPlane : FlyingObject {

	private bool fire;
	private int lives  = 2;
	public GameObject bombPrefab;
	public GameObject explosion;

	public void Init(int dir)
	{	
		myWidth = 120.0f; 
		speed = 80.0f;		
		direction = dir;
		isActive = true;
	}
	
	void FixedUpdate () 
	{
		if(isActive && !GameParameters.GamePaused && !GameParameters.GameOver)
		{
			float newX = transform.localPosition.x + speed * direction * Time.deltaTime;
			transform.localPosition = new Vector3(newX, transform.localPosition.y);
			
			CheckScreenBounderis();
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// The fire flag limits each plane to a single bomb.
		if(collider.gameObject.name.ToLower().Contains("trigger") && !fire && !GameParameters.GameOver)
		{
			Fire ();
		}
	}

	public override void Hit (int damage, Vector3 pointOfContact)
	{
		lives -= damage;
		
		// Checks for exactly one life left, so damage 1 strips the trailer on the first hit, while
		// damage 2 goes straight to the kill branch.
		if(lives == 1)
		{
			Transform t = gameObject.transform.FindChild("trailer");
			Destroy(t.gameObject);

			BoxCollider col = GetComponent<BoxCollider>();
			col.center = new Vector3(165, col.center.y);
			col.size = new Vector3(30, 40);
		}
		else
		{
			InvokeOnDestroyed(transform.localPosition, myPoints, lane, energyWorth);
		}

		var boom = (GameObject)Instantiate(explosion, transform.position, Quaternion.identity);
		boom.GetComponent<ParticleSystem>().Play();
		Destroy (boom, 1.0f);


	}

	// fires a bomb for the current dive
	private void Fire()
	{	
		fire = true;
		GameObject bomb = (GameObject)Instantiate(bombPrefab, Vector3.zero, Quaternion.identity);
		BombTarget bombTarget = bomb.GetComponent<BombTarget>();

		bomb.transform.parent = GameObject.FindGameObjectWithTag("BombsPanel").transform;						


		//scaling to fit to the parent as we cloned the object
		bomb.transform.localScale = Vector3.one;		
		// The world position is set after parenting, so the bomb starts exactly at the plane.
		bomb.transform.position = transform.position;

		// computes the target point from the bomber's coordinates
		Vector3 targetTower = new Vector3(transform.localPosition.x, transform.localPosition.y + ScreenParameters.GetTopY(), 1.0f);

		// initaializes the bomb with target tower and speeds.
		bombTarget.Init(targetTower, (speed * direction));
	}

	public override void OutOfScreenBounderis ()
	{
		isActive = false;
		Destroy(gameObject);
		InvokeOnDestroyed(Vector3.zero, 0, 0, 0);
	}
}
