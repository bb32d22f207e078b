/*
 * Passes NGUI clicks on this object to the pause menu and hides its sprite once the game is over.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public PauseMenu pauseMenu;

	private UISprite myBg;

	// Use this for initialization
	void Start () {
		myBg = GetComponentInChildren<UISprite> ();

		myBg.enabled = true;

	}

	void Update() {
		if (GameParameters.GameOver && myBg.enabled) myBg.enabled = false;
	}

	void OnClick() {
		pauseMenu.PauseButtonClicked ();
	}
}
