/*
 * Moves the object around an ellipse with radii 30 and 10 centered at (30, 10), and logs the first
 * contact point of each collision.
 */
using UnityEngine;

public class test : MonoBehaviour {

	float timeCounter = 0;

	float height = 10;
	float width = 30;
	float speed = 6;

	// Use this for initialization
	void Start () 
	{
		Debug.Log("start");
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeCounter += Time.deltaTime * speed;
		var xx = Mathf.Cos(timeCounter) * width + width;
		var yy = Mathf.Sin(timeCounter) * height + height;

		transform.localPosition = new Vector3(xx, yy);
	}

	 private void OnCollisionEnter(Collision col)
	 {
	 			Debug.Log(col.contacts[0].point);
	 }
}
