/*
 * Moves a pooled bullet, owned by a Cannon, in a straight line at a fixed angle until it hits
 * something or leaves the screen, then hides it and hands it back. Init must run before Shoot.
 * Shoot resets the bullet to the fire position, and Deactivate tells the cannon it is free again.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	
	public delegate void BulletOutOfScreen();
	public event BulletOutOfScreen OnBulletOutOfScreen;
	
	private UISprite mySprite;
	private BoxCollider myCollider;
	
	public bool Active
	{
		get;
		set;
	}
	
	private Vector3 target;
	
	/// <summary>
	/// The speed is 1.4 world units per second; at an angle of π/4 that is about 0.99 units per
	/// second on each axis.
	/// </summary>
	private float speed = 1400 * 0.001f;
	private float shootingAngle;
	private float height;
	private Cannon cannon;
	private Vector3 firePosition;
	private bool started = false;

	public void Init(Cannon theCannon, int bulletId)
	{
		myCollider = GetComponent<BoxCollider>();
		mySprite = GetComponent<UISprite>();
		mySprite.enabled = false;
		cannon = theCannon;
		Active = false;

		height = mySprite.height;
		firePosition = new Vector3(0,cannon.transform.position.y + cannon.GetHeight() + height);
		this.transform.localPosition = firePosition;
	}

	public void Shoot(float targAngle)
	{
		started = false;
		myCollider.enabled = true;
		mySprite.enabled = true;
		this.transform.localPosition = firePosition;
		shootingAngle = targAngle;
		Active = true;
	}

	public bool IsAvailable()
	{
		return !Active;
	}

	void OnCollisionEnter(Collision collision)
	{
		if(Active)
		{
			// With super bullets on, the bullet stays active and keeps hitting whatever it passes
			// through.
			if(!GameParameters.SuperBullets)
			{
				Deactivate();
			}
			ContactPoint contact = collision.contacts[0]; // we know it only hits once, so we can get the first contact
			collision.gameObject.GetComponent<FlyingObject>().Hit(1,contact.point); // deal damage
		}
	}
	
	void Update()
	{
		if(Active && !GameParameters.GamePaused && !GameParameters.GameOver)
		{
			if(!started)
			{
				started = true;
			}
			this.transform.position += new Vector3(Mathf.Cos(shootingAngle) * speed * Time.deltaTime, Mathf.Sin(shootingAngle) * speed * Time.deltaTime);
			CheckScreenBounderis();
		}
	}
	
	private void CheckScreenBounderis()
	{
		if(transform.localPosition.x > -ScreenParameters.GetLeftX() ||
			transform.localPosition.x < ScreenParameters.GetLeftX() ||
			transform.localPosition.y + ScreenParameters.GetBottomY() > ScreenParameters.GetTopY()+height||
			transform.localPosition.y < -ScreenParameters.GetTopY() - height)
		{
			if(Active)
			{
				// Leaving the screen is reported only without super bullets, but the bullet is
				// freed in both cases.
				if(!GameParameters.SuperBullets)
				{
					OnBulletOutOfScreen();
				}
				Deactivate();
			}
		}
	}
	
	public void Deactivate()
	{
		Active = false;
		myCollider.enabled = false;
		mySprite.enabled = false;
		cannon.BulletDestroyed();
	}
}
