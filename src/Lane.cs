/*
 * Tracks up to two planes in a lane with two free flags. IsFree needs both free, so GetFreeLane
 * only picks empty lanes and a trail's second plane uses the other slot.
 */
using UnityEngine;

public class Lane {

	private bool[] slots = new bool[2];

	public Lane() {
		slots [0] = true;
		slots [1] = true;
	}

	public void AddEnemy() {
		if (slots [0])
			slots [0] = false;
		else if (slots [1])
			slots [1] = false;
		else Debug.LogError ("plane has no slot!");
	}

	public void RemoveEnemy() {
		if (!slots [0]) {
			slots [0] = true;
		} else if (!slots [1]) {
			slots [1] = true;
		} else {
			Debug.LogError ("no plane in slot!");
		}
	}

	public bool IsFree() {
		return slots [0] && slots [1];
	}
}
