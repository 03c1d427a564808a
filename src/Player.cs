/*
 * Holds the player's health, scales the health bar's x to the remaining fraction, and asks the
 * GameController for the lose dialog once health reaches zero; ZombieAI's Attack is the caller
 * shown here.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	public GameObject playerHealth;
	public float currentHealth;
    public float maxHealth;
	GameController gameController;
	// Use this for initialization
	void Start () {

		currentHealth = maxHealth;
		GameObject gameControllerObj = GameObject.FindGameObjectWithTag("GameController");
		gameController = gameControllerObj.GetComponent<GameController>();

	}

	// Update is called once per frame
	void Update () {
	
	}

	void PlayerHealthBar(float health)
	{
		 playerHealth.transform.localScale = new Vector3(health,playerHealth.transform.localScale.y,playerHealth.transform.localScale.z);
	}

	public void PlayerHealthDamage(float damage)
	{
		print("Player");
		// A hit of 1 or less is ignored; ZombieAI's 3 becomes 2, so with maxHealth 10 the bar
		// drops to about 0.8.
		damage -= 1;
		if (damage < 0){
			return;
		}

		currentHealth -= damage;
		if(currentHealth <=0)
		{
			gameController.LoseDialog(); 
		}

		currentHealth -= 0.000001f;
		PlayerHealthBar (currentHealth/maxHealth);

	}
}
