/*
 * Moves a CharacterController through the waypoint array at patrolSpeed, turning smoothly toward
 * each target, and waits pauseDuration seconds once within 0.5 units before moving to the next.
 * After the last waypoint, Update restarts at zero when loop is set; otherwise the object stays
 * still.
 */
using UnityEngine;

public class AirWayPoint : MonoBehaviour {
	
	CharacterController character;
	Animation enemyAnim;
	Animation enemyAnimation;
	
	public Transform[] waypoint;
	public float patrolSpeed = 3.0f;		
	public float dampingLook;
	public float pauseDuration;
	public bool loop = true;
	
	float playerDistance;
	float curTime;
	int currentWaypoint = 0;
	
	void Start () {
		character = GetComponent<CharacterController>();	
		enemyAnim = GetComponent<Animation>();
	}

	void Update () {
		if(currentWaypoint < waypoint.Length)
			patrol();
		else if(loop)
			currentWaypoint = 0;
	}

	void patrol () {
		var wayV3 = waypoint[currentWaypoint].position;
		// Copying the object's own height makes dir flat, so both the movement and the 0.5-unit
		// arrival check ignore any height difference.
		wayV3.y = transform.position.y;
		Vector3 dir = wayV3 - transform.position;
		
		if(dir.magnitude < 0.5f){
				if(curTime == 0){
					curTime = Time.time;
				}
				if(Time.time - curTime >= pauseDuration){
					currentWaypoint++;
					curTime = 0;
				}
		}
		else{
			character.Move(dir.normalized*patrolSpeed*Time.deltaTime);
			Quaternion newRot = Quaternion.LookRotation(wayV3 - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, newRot, Time.deltaTime*dampingLook);
		}
	}
}
