/*
 * Declares a component holding a private background texture, with an empty Start.
 */
using UnityEngine;

public class BackgroundLoader : MonoBehaviour {
	
	private UITexture background;
	
	void Start () {
	}
}
