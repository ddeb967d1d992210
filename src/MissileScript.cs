/*
 * A projectile that thrusts forward each frame, removes itself after 20 seconds and explodes on
 * its first collision. The explosion damages units within radius, with damage falling off
 * linearly, and pushes nearby rigidbodies. It then plays a sound, hides itself and is destroyed
 * 0.6 seconds later.
 */
using UnityEngine;

public class MissileScript : MonoBehaviour {
	
	public float damage;
public float force;

public bool forceMode;

public float radius;

/// <summary>
/// Passed to ApplyDamage as the attacker's id.
/// </summary>
public int id;

public float speed;
public AudioClip boom;

public Object touchEffect;

private float lifetime = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The impulse is scaled by deltaTime, so thrust per second stays about the same at any
		// frame rate.
		rigidbody.AddForce(transform.TransformDirection(Vector3.forward * Time.deltaTime * speed), ForceMode.Impulse);
		
		Optimization();
	}
	
	void OnCollisionEnter (Collision col) {
		// Collisions still reach the script once it is disabled, so only the first one explodes.
		if (enabled) {
			Boom();
		}
	}
	
	void Optimization () {
		lifetime += Time.deltaTime;
		if (lifetime > 20) {
			Destroy(gameObject);
		}
	}
	
	void Boom () {
		
		if (touchEffect != null) {
			Instantiate(touchEffect, transform.position, Quaternion.identity);
			
		}
		
		
		// Gathers colliders out to four times the radius for the push; damage applies only within
		// radius.
		Collider[] cols = Physics.OverlapSphere(transform.position, radius*4);

		if (GameObject.FindGameObjectWithTag("Player")) {
			Transform player = GameObject.FindGameObjectWithTag("Player").transform;
			
			if ((player.GetComponent<UnitStatus>().alive) && (Vector3.Distance(transform.position, player.position) < radius)) {
				// Falloff is linear: radius 5 and distance 2 give index 0.6, so 60% of the damage.
				float index = 1 - Vector3.Distance(player.position, transform.position) / (radius);
				Debug.Log(transform.position - player.transform.position);
				player.GetComponent<UnitStatus>().ApplyDamage(damage * index, id);
				// The player is also pushed away from the blast through
				// PlayerControll.additionForce, at a third of force times index.
				player.GetComponent<PlayerControll>().additionForce = (Vector3.Normalize(player.transform.position - transform.position)) * index * force * 0.33f;
			}
		}
		
		foreach (Collider col in cols) {
			if (col.rigidbody) {
				
				// The tagged player was hurt above; others take damage within radius, as the player does.
				if (col.rigidbody.GetComponent<UnitStatus>() && col.gameObject.tag != "Player" && Vector3.Distance(col.rigidbody.transform.position, transform.position) < radius) {
					float index = 1 - Vector3.Distance(col.rigidbody.transform.position, transform.position) / (radius);
					col.rigidbody.GetComponent<UnitStatus>().ApplyDamage(damage * index, id);
				}
				// Missiles are not pushed by each other's blasts.
				if (!col.transform.GetComponent<MissileScript>()) {
					col.rigidbody.AddExplosionForce(force, transform.position, radius * 4, 3.0f);
				}
			}
		}
		
		if (boom != null) {
			audio.clip = boom;
			audio.volume = GameOptions.soundVolume;
			audio.Play();
		}
		
		gameObject.renderer.enabled = false;
		// Disabling the script stops Update, so thrust and the lifetime timer halt; the delayed
		// destroy leaves time for the sound.
		enabled = false;
		Destroy(gameObject, 0.6f);
	}
}
