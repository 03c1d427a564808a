using UnityEngine;

public class RotatingObj : MonoBehaviour {

	public float speed;
	public Vector3 dir;
	
	// Update is called once per frame
	void Update () {
		// The rate is dir times speed in degrees per second. A zero dir or speed leaves the object
		// still.
		transform.Rotate (dir * speed * Time.deltaTime);
	}
}
