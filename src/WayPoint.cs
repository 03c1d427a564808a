/*
 * Walks a CharacterController through the waypoint transforms in order at its own height,
 * replaying the first clip of anims every frame. patrol steers toward the current point, turning
 * at a rate set by dampingLook, and within 0.5 units waits pauseDuration seconds before advancing;
 * past the last point it restarts at 0 when loop is set, otherwise it stays put. A trigger tagged
 * "deadbody" shows the lose dialog and disables this component; one tagged "Destroy" removes the
 * object.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {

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

	GameObject player;
	GameObject enemy;
	private Animation enemyAnimation;

	// Use this for initialization
	void Start () {

		character = GetComponent<CharacterController>();
		enemyAnim = GetComponent<Animation>();
		GameObject gameControllerObj = GameObject.FindGameObjectWithTag("GameController");
		gameController = gameControllerObj.GetComponent<GameController>();

		player = GameObject.FindGameObjectWithTag("Player"); 
		enemy  = GameObject.FindGameObjectWithTag("Enemy");
	}

	// Update is called once per frame
	void Update () {

		GetComponent<Animation> ().CrossFade (anims[0], 0.1f);
			
		if (currentWaypoint < waypoint.Length)
			patrol ();
		
		 else if(loop)
			currentWaypoint =0;				
    
	}
	void patrol()
	{
			
		Vector3 target = waypoint [currentWaypoint].position;
		// Flattening the target's height keeps both movement and LookRotation horizontal.
		target.y = transform.position.y;
		Vector3 moveDirection = target - transform.position;
		if(moveDirection.magnitude < 0.5) {
			
			// A curTime of 0 means no pause has started; the first frame in range stamps the time,
			// and resetting it to 0 arms the pause at the next point.
			if(curTime == 0)
				curTime = Time.time;
			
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
			GetComponent<WayPoint>().enabled = false;
			GetComponent<Animation> ().Stop();
		}

		if (col.gameObject.tag == "Destroy") {
			Destroy(gameObject);
		}
	}
}
