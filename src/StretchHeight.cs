/*
 * Stretches the attached sprite to twice the top anchor's y at Start.
 */
using UnityEngine;

public class StretchHeight : MonoBehaviour {


	// Use this for initialization
	void Start () {     
    UISprite sprite = GetComponent<UISprite>();
    sprite.height = (int)(ScreenParameters.GetTopY() * 2);    
	}
}
