/*
 * Shows a text label for three seconds, then hides it and clears GameParameters.MessageDisplayed,
 * which holds back enemy spawning while set.
 */
using UnityEngine;
using System.Collections;

public class DisplayMessage : MonoBehaviour {

	private const float MESSAGE_TIME = 3;

	public UILabel messageLabel;

	public void DisplayMsg(string message) {
		// Waves shown as 8 and 13 skip this sound, since the extra-bullet message plays the bonus
		// sound then.
		if (GameParameters.Wave > 0 && GameParameters.Wave + 1 != 8 && GameParameters.Wave + 1 != 13)
			AudioCenter.PlaySound (AudioCenter.Sounds.Wave);

		messageLabel.text = message;
		messageLabel.enabled = true;

		StartCoroutine (RemoveMsg ());
	}

	IEnumerator RemoveMsg() {
		yield return new WaitForSeconds (MESSAGE_TIME);

		GameParameters.MessageDisplayed = false;
		messageLabel.enabled = false;
	}

	void Update() {
		if (GameParameters.GameOver && messageLabel.enabled)
			messageLabel.enabled = false;
	}
}
