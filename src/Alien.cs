/*
 * Moves the object around an ellipse 60 wide and 20 high, one lap about every 1.05 seconds.
 */
using UnityEngine;

public class Alien : MonoBehaviour {

	float timeCounter = 0;
	float height = 10;
	float width = 30;
	float speed = 6;
	void Start () {
		Debug.Log("start");
	}

	void Update () {
		timeCounter += Time.deltaTime * speed;
		
		float x = Mathf.Cos(timeCounter) * width + width;
		float y = Mathf.Sin(timeCounter) * height + height;
		
		this.transform.localPosition = new Vector3(x, y);
	}
}
