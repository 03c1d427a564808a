using UnityEngine;

public class RotatingInner : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
		// Turns 50 degrees per second. Time.deltaTime keeps the speed independent of frame rate.
		transform.Rotate (Vector3.back * 50 * Time.deltaTime);
	}
}
