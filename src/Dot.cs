/*
 * On Player contact, plays the dot sound and sends position and scoreValue to GameManager before
 * the base class pops text and destroys the dot.
 */
using UnityEngine;

public class Dot : EdibleObject {

	protected override void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			Singleton<SoundManager>.Instance.PlaySfx (Singleton<SoundManager>.Instance.pickupDotSound);
			Singleton<GameManager>.Instance.OnConsumedDot (this.transform.position, this.scoreValue);
		}
		base.OnTriggerEnter (other);
	}
}
