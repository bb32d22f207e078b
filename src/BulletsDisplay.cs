/*
 * Keeps one icon per bullet and mirrors the cannon's pool: a shot hides the highest-index visible
 * icon, and a returned bullet shows the lowest-index hidden one. For example, with three icons two
 * shots hide icons 2 and 1, and one return shows icon 1 again.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletsDisplay : MonoBehaviour {

	public GameObject bulletItemPrefab;
	
	private List<UISprite> bullets;
	private int bulletsCounter;
	private SortedDictionary<int, Vector3> bulletIdToPos;
	
	public BulletsDisplay()
	{
		bulletIdToPos = new SortedDictionary<int, Vector3>();
		// Only indices 0 to 2 have positions, so CreateBullet with any other index throws.
		bulletIdToPos.Add(0,new Vector3(-42,21));
		bulletIdToPos.Add(1,new Vector3(0,20));
		bulletIdToPos.Add(2,new Vector3(42,21));
	}

	void Start () 
	{
		bullets = new List<UISprite>();
		bulletsCounter = GameParameters.NumOfBullets;
		for(int i = 0; i < GameParameters.NumOfBullets; i++)
		{
			CreateBullet(i);
		}
	}

	void CreateBullet(int index)
	{
		GameObject newBullet = Instantiate(bulletItemPrefab,Vector3.zero, Quaternion.identity) as GameObject;

		newBullet.transform.parent = this.transform.parent;
		newBullet.transform.localScale = Vector3.one;
		UISprite bg = newBullet.GetComponent<UISprite>();
		newBullet.transform.localPosition = bulletIdToPos[index];
		bullets.Insert(index,bg);
	}

	public void BulletShot()
	{
		bulletsCounter--;
		for(int i = GameParameters.NumOfBullets; i > 0; i--)
		{
			if(bullets[i - 1].enabled)
			{
				bullets[i - 1].enabled = false;
				break;
			}
		}
	}
	
	public void BulletDestroyed()
	{
		foreach(UISprite current in bullets)
		{
			if(!current.enabled)
			{
				current.enabled = true; 
				break;
			}
		}
	}
	
	public void UpdateBulletsDisplay()
	{
		// The new index is NumOfBullets minus one, so the count must already include the added
		// bullet.
		CreateBullet(GameParameters.NumOfBullets - 1);
		bulletsCounter++;
	}
}
