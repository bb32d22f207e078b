/*
 * Shows a hint arrow and label beside a given position, while the arrow swings sideways. They hide
 * themselves after four seconds or when StopInstructions is called.
 */
using UnityEngine;
using System.Collections;

public class FloatingInstructions : MonoBehaviour {

	public UISprite arrow;
	public UILabel text;
	public Vector3 arrowPosition;

	private float time;

	private bool isActive;

	// Use this for initialization
	void Start () {
	
	}

	public bool IsActive() {
		return isActive;
	}

	public void StopInstructions() {
		if (isActive) {
			// The coroutine was started by name, so this string-based StopCoroutine can cancel the
			// pending timeout.
			StopCoroutine ("TimedStop");

			isActive = false;
			arrow.enabled = false;
			text.enabled = false;
		}
	}

	public void StartInstructions(Vector3 startPosition) {
		arrowPosition = new Vector3 (startPosition.x + 90, startPosition.y);

		text.transform.localPosition = new Vector3 (arrowPosition.x + 60, arrowPosition.y);
		isActive = true;

		arrow.enabled = true;
		text.enabled = true;

		StartCoroutine ("TimedStop");
	}

	IEnumerator TimedStop() {
		yield return new WaitForSeconds (4);

		StopInstructions ();
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime * 10;

		// PingPong of Time.time * 1.5 over 1 sweeps the arrow up to 30 units left and back about
		// every 1.33 s.
		if (isActive)
			arrow.transform.localPosition = new Vector3(Mathf.SmoothStep(arrowPosition.x, arrowPosition.x - 30, Mathf.PingPong(Time.time * 1.5f, 1)), arrowPosition.y, 0) ;
	}
}
