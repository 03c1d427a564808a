using UnityEngine;

public class RotatingOuter : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
		// Turns 100 degrees per second around the forward axis, whatever the frame rate.
		transform.Rotate (Vector3.forward * 100 * Time.deltaTime);
	}
}
