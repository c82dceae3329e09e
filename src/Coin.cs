/*
 * When a Player-tagged collider enters, plays the coin sound, reports its position to GameManager,
 * and destroys itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			Singleton<SoundManager>.Instance.PlaySfx (Singleton<SoundManager>.Instance.pickupCoinSound);
			Singleton<GameManager>.Instance.OnConsumedCoin (this.transform.position);
			Destroy (this.gameObject);
		}
	}
}
