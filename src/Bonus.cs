/*
 * Represents a bonus that lives at most 4.5 seconds and is collected by a click on its own
 * collider, or by a hit while super bullets are on. On collection it reads its type again from the
 * sprite name and raises OnCollected. A hit without super bullets reports a zero-point destruction
 * instead.
 */
using UnityEngine;
using System.Collections;

public class Bonus : FlyingObject {
	
	public delegate void Collected(GameParameters.BonusTypes type);
	private GameParameters.BonusTypes myType;
	
	private bool pressed = false;
	
	private float selfDestroyTime = 7.5f; // in seconds
	private float radius = 0.4f;
	
	public event Collected OnCollected;
	
	public void Init(int bonusId)
	{
		myType = (GameParameters.BonusTypes)bonusId;
		isActive = true;
		speed = (2 * Mathf.PI) / radius;
		StartCoroutine(SelfDestroy());
	}
	
	public override void Hit(int dmg, Vector3 pointOfContact)
	{
		if(!GameParameters.SuperBullets)
		{
			AudioCenter.PlaySound(AudioCenter.Sounds.Hit_By_Bomb);
			InvokeOnDestroyed(Vector3.zero, 0, 0, 0);
			Destroy(gameObject);
		}else{
			BonusCollected();
			AudioCenter.PlaySound(AudioCenter.Sounds.Bonus);
			Destroy(gameObject);
		}
	}
	
	private void BonusCollected()
	{
		if(!GameParameters.GameOver)
		{
			OnCollected(myType);
		}
	}
	
	IEnumerator SelfDestroy()
	{
		// Clamping to 4.5 means the 7.5 field gives a lifetime of 4.5 seconds.
		float time = Mathf.Clamp(selfDestroyTime, 0, 4.5f);
		yield return new WaitForSeconds(time); //  duration
		Destroy(gameObject);
	}
	
	void Update()
	{
		if(isActive)
		{
			// Only a click on this bonus's own collider sets pressed.
			if(Input.GetMouseButtonDown(0))
			{
				Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				// The ray starts from the UI camera, and only the nearest collider it hits is
				// checked.
				Physics.Raycast(ray,out hit);
				if(hit.collider != null)
				{
					string name = hit.collider.gameObject.name;
					if(name.ToLower().Contains("bonus") && hit.collider.gameObject == gameObject)
					{
						pressed = true;
					}
				}
			}
			
			if(pressed)
			{
				pressed = false;
				isActive = false;
				GetBonusType();
				OnCollected(myType);
				Destroy(gameObject);
			}
		}
		
	}
	
	private void GetBonusType()
	{
		int bonusTypeRelative = 1;
		// A failed parse sets the value to 0, which matches no case and keeps the type from Init;
		// for example "Coin5" parses to 5 and gives INVULNERABLE.
		int.TryParse(myBG.spriteName.Replace("Coin",string.Empty),out bonusTypeRelative);
		
		switch(bonusTypeRelative)
		{
		case 3:
		case 4:
			myType = GameParameters.BonusTypes.DOUBLE_POINTS;
			break;
		case 5:
		case 6:
			myType = GameParameters.BonusTypes.INVULNERABLE;
			break;
		case 7:
		case 8:
			myType = GameParameters.BonusTypes.SUPER_BULLETS;
			break;
		}
	}
	
	public override void OutOfScreenBounderis ()
	{
	}
}
