/*
 * Patrols the waypoint transforms in order with a CharacterController, pausing pauseDuration
 * seconds within 0.5 units of each and wrapping to the first when loop is set. Movement matches
 * WayPoint, but the trigger handler only reacts to "deadbody", by showing the lose dialog and
 * stopping this component and its animation.
 */
using UnityEngine;

public class WayPointRun : MonoBehaviour {

	public Transform[] waypoint;
	public float patrolSpeed = 3.0f;

	float playerDistance;
	float curTime;

	public float dampingLook;
	private CharacterController character;
	int currentWaypoint;
	public bool loop = true;

	public float pauseDuration;
	private Animation enemyAnim;
	GameController gameController;
	public string[] anims;
	private Animation enemyAnimation;

	// Use this for initialization
	void Start () {

		character = GetComponent<CharacterController>();
		enemyAnim = GetComponent<Animation>();
		GameObject gameControllerObj = GameObject.FindGameObjectWithTag("GameController");
		gameController = gameControllerObj.GetComponent<GameController>();
		
	}

	// Update is called once per frame
	void Update () {

		GetComponent<Animation> ().CrossFade (anims[0], 0.1f);
			
		// When loop is false, currentWaypoint stays past the end, so the enemy halts after the
		// last point while its walk clip keeps playing.
		if (currentWaypoint < waypoint.Length)
			patrol ();
		
		 else if(loop)
			currentWaypoint =0;				
    
	}
	void patrol()
	{
			
		Vector3 target = waypoint [currentWaypoint].position;
		target.y = transform.position.y;
		Vector3 moveDirection = target - transform.position;
		if(moveDirection.magnitude < 0.5) {
			
			if(curTime == 0)
				curTime = Time.time;
			
			// With pauseDuration 2, arriving at time 5.0 stamps curTime 5.0, and the index
			// advances on the first frame at or after 7.0.
			if(Time.time - curTime >= pauseDuration){
				
				currentWaypoint++;
				curTime = 0; 
			}	
			
		} else {
			
			character.Move(moveDirection.normalized * patrolSpeed * Time.deltaTime);
			Quaternion rotation = Quaternion.LookRotation (target - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * dampingLook);
		}
	}

	void OnTriggerEnter(Collider col){
	
		if (col.gameObject.tag == "deadbody") {
			gameController.LoseDialog();
			GetComponent<WayPointRun>().enabled = false;
			GetComponent<Animation> ().Stop();
		}
	}
}
