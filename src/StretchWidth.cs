/*
 * Stretches the attached sprite to twice the negated left anchor x.
 */
using UnityEngine;

public class StretchWidth : MonoBehaviour {


	// Use this for initialization
	void Start () {
    UISprite sprite = GetComponent<UISprite>();
    sprite.width = (int)(-ScreenParameters.GetLeftX()*2);
	}
}
