/*
 * Moves a background cloud sideways at a random speed once Init puts it in a lane. It raises
 * OnCrossedTrigger when it enters a side trigger in its direction of travel, and
 * OnFinishedMovement once it has fully left the screen. The sprite's enabled flag serves as the
 * visible state that CloudsManager uses to find an idle cloud.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

	public delegate void CrossedTrigger(bool leftTrigger);
	public event CrossedTrigger OnCrossedTrigger;

	public delegate void FinishedMovement(int lane);
	public event FinishedMovement OnFinishedMovement;

	float minSpeed = 12, maxSpeed = 25;
	float speed;

	UISprite myBg;
	bool isActive;

	int direction = -1;

	int myLane = -1;

	void Awake(){
		// Float Random.Range includes both ends, so the speed falls between 12 and 26 units per
		// second.
		speed = Random.Range (minSpeed, maxSpeed + 1);
		myBg = GetComponent<UISprite> ();
	}

	void Update(){
		if (isActive) {
			if(!GameParameters.GameOver && !GameParameters.GamePaused)
				transform.localPosition += Vector3.right * speed * Time.deltaTime * direction;
			
			// The cloud exits one full sprite width past the half-screen edge it is heading
			// toward. This test still runs while paused, since only the movement is gated.
			if((transform.localPosition.x + myBg.width < -Screen.width/2 && direction == -1) || (transform.localPosition.x - myBg.width > Screen.width/2 && direction == 1)){
				// Cleared first, so the finished event fires once per Init.
				isActive = false;
				IsVisible = false;
				OnFinishedMovement(myLane);
			}
		}
	}

	void OnTriggerEnter(Collider collider){
		if (isActive) {
			if (collider.name.ToLower().Contains("left") && direction == -1) {
				OnCrossedTrigger (true);
			} else if (collider.name.ToLower().Contains("right") && direction == 1) {
				OnCrossedTrigger (false);
			}
		}
	}

	public void Init(Vector3 pos, int lane, int dir){
		transform.localPosition = pos;
		direction = dir;
		myLane = lane;

		isActive = true;
		SetVisible (true);
	}

	public bool IsVisible{
		get{ return myBg.enabled; }
		set{ myBg.enabled = value; }
	}

	public void SetVisible(bool visibile){
		myBg.enabled = visibile;
	}

	public float GetWidth(){
		return myBg.width;
	}
}
