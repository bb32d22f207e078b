/*
 * Owns a pool of bullets and fires the next free one toward the mouse, limited by a cooldown and
 * by how many bullets are in flight. Each shot also hides an icon in BulletsDisplay. Each returned
 * bullet resets the cooldown, shows an icon again and lowers the in-flight count.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cannon : MonoBehaviour
{
		public delegate void BulletOutOfScreen ();

		public GameObject bulletPrefab;
		public BulletsDisplay bulletsDisplay;
		public UISprite myBg;

		public event BulletOutOfScreen OnBulletOutOfScreen;
		private List<Bullet> bullets;
		private int bulletCounter;
		private float lastShotTime;
		private float shootingAngle;
		public GameObject bulletFirePos;
		private bool canShoot = true;
		
		void Start ()
		{
				InitBullets ();
		}
		
		void InitBullets ()
		{
				bullets = new List<Bullet> (GameParameters.NumOfBullets);
				for (int i = 0; i < GameParameters.NumOfBullets; i++) {
						Bullet current = CreateBullet (i);
						bullets.Insert (i, current);
				}
		}
		
		Bullet CreateBullet (int index)
		{
				GameObject newBullet = Instantiate (bulletPrefab) as GameObject;
				// Bullets are parented to the cannon's grandparent, outside the cannon's own
				// hierarchy.
				newBullet.transform.parent = transform.parent.transform.parent;
				newBullet.transform.localScale = Vector3.one;

				newBullet.GetComponent<Bullet> ().Init (this, index);
				newBullet.GetComponent<Bullet> ().OnBulletOutOfScreen += HandleOnBulletOutOfScreen;
				return newBullet.GetComponent<Bullet> ();
		}
		
		void HandleOnBulletOutOfScreen ()
		{
				OnBulletOutOfScreen ();
		}
		
		public void AddBullet ()
		{
				int index = bullets.Count;
				Bullet newBullet = CreateBullet (index);
				bullets.Insert (index, newBullet);
				bulletsDisplay.UpdateBulletsDisplay ();
		}

		public void Shoot (Vector3 mousePos)
		{
			// canShoot turns back on only once more than BulletCoolDownTime has passed since the
			// last shot. BulletDestroyed sets lastShotTime to 0, so the next shot passes this
			// check once game time exceeds the cooldown.
			if(Time.time - lastShotTime > GameParameters.BulletCoolDownTime)
			{
				canShoot = true;
			}

				if (canShoot && !GameParameters.GamePaused && !GameParameters.GameOver && bulletCounter < bullets.Count) {
					canShoot	= false;
						lastShotTime = Time.time;
						float shootingAngle = CalculateBulletAngle (mousePos);
						bullets [FindNextBulletAvailable ()].Shoot (shootingAngle);
						AudioCenter.PlaySound (AudioCenter.Sounds.Shoot);
						bulletCounter++;
				}
		}

		private float CalculateBulletAngle (Vector3 mousePos)
		{
				Vector3 mousePosInWorld = UICamera.mainCamera.ScreenToWorldPoint (mousePos);
				Vector3 diff = mousePosInWorld - transform.position;
				// Atan2 gives the angle in radians from the cannon to the mouse: a point up and to
				// the right at equal distances gives π/4.
				shootingAngle = (Mathf.Atan2 (diff.y, diff.x));
				return shootingAngle;
		}

		private int FindNextBulletAvailable ()
		{
				int index = 0;
				// With one bullet, or when none is free, index 0 is returned; BulletShot runs on
				// every call.
				if (GameParameters.NumOfBullets > 1) {
						for (int i = 0; i < GameParameters.NumOfBullets; i++) {
								if (bullets [i].IsAvailable ()) {
										index = i;
										break;
								}
						}
				}
				bulletsDisplay.BulletShot ();
				return index;
		}

		public void BulletDestroyed ()
		{
				lastShotTime = 0;
				bulletsDisplay.BulletDestroyed ();
				bulletCounter--;
		}

		public float GetHeight ()
		{
				return myBg.height;
		}
}
