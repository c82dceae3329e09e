/*
 * Runs a missile that falls and spins, then explodes when it touches a Player, Enemy,
 * MissileTarget, Bomb or Obstacle tag. Explode spawns an optional explosion beside it, destroys
 * the assigned missileTarget marker, plays the boom sound and destroys the missile.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	public float fallSpeed = 3;
	public float spinSpeed = 60;
	public GameObject explosionPrefab;

	[HideInInspector]
	public GameObject missileTarget;

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" || other.tag == "Enemy" || other.tag == "MissileTarget" || other.tag == "Bomb" || other.tag == "Obstacle") {
			Explode ();
		}
	}

	public void Explode () {
		if (explosionPrefab) {
			GameObject clone = Instantiate (explosionPrefab);
			clone.transform.parent = transform.parent;
			clone.transform.position = transform.position;
		}

		if (missileTarget) {
			Destroy (missileTarget);
		}

		Singleton<SoundManager>.Instance.PlayClipAtPosition(Singleton<SoundManager>.Instance.boomSound, transform.position, 20, 100);

		Destroy (this.gameObject);
	}

	void Update () {
		// Falls in world space at fallSpeed units per second, whatever the spin has done to its
		// own axes.
		transform.Translate (Vector3.down * fallSpeed * Time.deltaTime, Space.World);
		transform.Rotate (Vector3.down, spinSpeed * Time.deltaTime);
	}
}
