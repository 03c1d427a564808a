using UnityEngine;

/// <summary>
/// Chases the tagged player on the NavMesh and attacks once it is within stoppingDistance.
/// </summary>
public class ZombieAI : MonoBehaviour {

	public string[] anims;
	private GameObject playerTarget;
	GameController gameController;
	private bool isDead;
	UnityEngine.AI.NavMeshAgent agent;

	// Use this for initialization
	void Start () {

		// Looks for the tag "Player" and needs a match before the first Update.
		playerTarget = GameObject.FindGameObjectWithTag ("Player");
		agent = GetComponent<UnityEngine.AI.NavMeshAgent> ();
		GameObject gameControllerObj = GameObject.FindGameObjectWithTag("GameController");
		gameController = gameControllerObj.GetComponent<GameController>();
	}

	// Update is called once per frame
	void Update () {
		float dist = Vector3.Distance (playerTarget.transform.position, transform.position);
		agent.SetDestination (playerTarget.transform.position);
		if (dist <= agent.stoppingDistance) {
			agent.velocity = Vector3.zero;
			agent.Stop();
			// Attack runs 10 seconds after this call; one is queued at a time while in range.
			if (!IsInvoking("Attack")) Invoke("Attack", 10);
		} else {
			agent.Resume();
			GetComponent<Animation>().CrossFade(anims[0], 0.1f);
		}
	}

	public void Attack(){
		playerTarget.GetComponent<Player>().PlayerHealthDamage(3f);
		// Requires at least two entries in anims: index 0 while moving, index 1 for the attack.
		GetComponent<Animation>().CrossFade(anims[1], 0.1f);
		print ("attack");

	}
}
