/*
 * On Player contact, plays the fruit sound and sends position and scoreValue to GameManager before
 * the base class pops text and destroys the fruit.
 */
using UnityEngine;

public class EdibleFruit : EdibleObject {

	protected override void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			Singleton<SoundManager>.Instance.PlaySfx (Singleton<SoundManager>.Instance.pickupFruitSound);
			Singleton<GameManager>.Instance.OnConsumedFruit (this.transform.position, scoreValue);
		}
		base.OnTriggerEnter (other);
	}
}
