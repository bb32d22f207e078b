/*
 * Abstract base for things that fly across the screen in a lane and can be hit. Subclasses
 * implement Hit and OutOfScreenBounderis and finish through the Invoke helpers. Those helpers
 * raise the matching event and then destroy the game object.
 */
using UnityEngine;

public abstract class FlyingObject : MonoBehaviour, IDamageble {

	public UISprite myBG;

	public delegate void Destroyed(Transform transform, int points, int lane, float energy);
	public event Destroyed OnDestroyed;

	public delegate void OutOfScreen(Transform transform, int lane);
	public event OutOfScreen OnOutOfScreen;

	protected float myWidth;
	protected int myPoints;
	protected float energyWorth;
	protected float speed;
	protected int lane;

	protected bool isActive;

	protected float hitsToKill = 1;

	protected float direction = 1;

	public void CheckScreenBounderis() {
		// Rightward objects leave once their left edge passes -GetLeftX; leftward ones leave once
		// their right edge passes GetLeftX.
		if(direction == 1) {
			if(transform.localPosition.x - myWidth/2 > -ScreenParameters.GetLeftX()) {
				OutOfScreenBounderis();
			}
		} else if(transform.localPosition.x + myWidth/2 < ScreenParameters.GetLeftX()) {
			OutOfScreenBounderis();
		}
	}

	protected void InvokeOnDestroyed(Vector3 position, int points, int lane, float energy) {
		OnDestroyed(transform, points, lane, energy);

		Destroy (gameObject);
	}

	protected void InvokeOutOfScreen(int lane) {
		// Lane -1 skips the event, so only objects that hold a lane slot notify.
		if (lane > -1)
			OnOutOfScreen (transform, lane);

		Destroy (gameObject);
	}

	public abstract void OutOfScreenBounderis ();
	public abstract void Hit (int damage, Vector3 pointOfContact);
}
