/*
 * Subtracts incoming damage from health. At zero or below, it spawns the explosion prefab, plays
 * two randomly picked clips at the barrel's position and destroys the barrel.
 */
using UnityEngine;

public class BarrelDestroy : MonoBehaviour {
    public int health;
    AudioSource audiosource;
    public AudioClip[] Sounds;
    public Transform explosion;
    Quaternion randomRot;

    void Start () {
        audiosource = GetComponent<AudioSource>();
    }
	
	void Update () {
		
	}

    public void BarrelDamage(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            BarrelExplosion ();
        }
    }

    void BarrelExplosion()
    {
        Instantiate(explosion, transform.position, transform.rotation);
        if (audiosource.pitch < 0.5f)
        {
            audiosource.pitch = 1;
        }
        // PlayClipAtPoint plays through its own temporary source, so the sounds keep playing after
        // Destroy removes this object.
        AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], transform.position);
        AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], transform.position);
        Destroy(gameObject);
    }
}
