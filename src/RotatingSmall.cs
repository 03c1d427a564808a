using UnityEngine;

public class RotatingSmall : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
		// Turns 1000 degrees per second around the left axis, whatever the frame rate.
		transform.Rotate (Vector3.left * 1000 * Time.deltaTime);
	}
}
