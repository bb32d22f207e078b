/*
 * Recycles a pool of clouds over four fixed lane heights so that no two active clouds share a
 * lane. Start launches two clouds from opposite sides. Each time a cloud crosses a side trigger,
 * an idle cloud starts from the far edge in the same direction. A cloud that leaves the screen
 * frees its lane. availableLanes and numFreeLanes track occupancy together.
 */
using UnityEngine;

public class CloudsManager : MonoBehaviour {

	public Cloud[] clouds;

	bool[] availableLanes = { true, true, true, true };
	float[] cloudHeight = { 0, 140, 280, 410};

	int numFreeLanes = 4;

	void Awake(){
		for (int i = 0; i < clouds.Length; i++) {
			clouds[i].OnCrossedTrigger += HandleOnCrossedTrigger;
			clouds[i].OnFinishedMovement += HandleOnFinishedMovement;
		}
	}
	// Use this for initialization
	void Start () {
		InitCloud (0, -200, GetFreeLane(), 1);
		InitCloud (1, 200, GetFreeLane(), -1);

		// Two of the four lanes were just taken.
		numFreeLanes = 2;
	}

	void InitCloud(int id, float x, int lane, int direction){
		clouds [id].Init (new Vector3 (x, cloudHeight [lane]), lane, direction);
	}

	void HandleOnCrossedTrigger (bool leftTrigger)
	{
		if (numFreeLanes > 0) {
			int id = GetFreeCloud ();

			if (leftTrigger) {
				// A cloud heading left that reaches the left trigger starts another at x =
				// Screen.width/2 + its width, also heading left.
				InitCloud (id, Screen.width / 2 + clouds [id].GetWidth(), GetFreeLane(), -1);
			} else {
				InitCloud (id, - Screen.width / 2 - clouds [id].GetWidth(), GetFreeLane(), 1);
			}

			numFreeLanes--;
		}
	}

	void HandleOnFinishedMovement (int lane)
	{
		availableLanes [lane] = true;
		numFreeLanes++;
	}

	/// <summary>
	/// Redraws random lanes until one is free, so it never returns while all are taken. The
	/// numFreeLanes check in HandleOnCrossedTrigger guards that case.
	/// </summary>
	int GetFreeLane(){
		bool done = false;
		int freeLane = -1;

		while (!done) {
			int l = Random.Range (0, availableLanes.Length);

			if (availableLanes [l]) {
				freeLane = l;
				done = true;
			}
		}

		availableLanes [freeLane] = false;

		return freeLane;
	}

	int GetFreeCloud(){
		bool done = false;

		int freeCloud = -1;

		while (!done) {
			int id = Random.Range (0, clouds.Length);

			if (!clouds [id].IsVisible) {
				freeCloud = id;
				done = true;
			}
		}

		return freeCloud;
	}
}
