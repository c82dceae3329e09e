/*
 * Runs a pickup weapon that attaches to the first Player or Enemy touching it and replaces any
 * child of that object with the same tag. It fires bullets until it destroys itself after
 * usageDuration seconds. LateUpdate fires when more than fireRate seconds have passed since the
 * last shot, so fireRate is an interval. Bullets spawn at the gun's position and rotation, record
 * the owner, and expire after 5 seconds.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
	public float fireRate;
	public float usageDuration;
	public GameObject bulletPrefab;

	private bool allowShoot = false;
	private bool isEquipped = false;
	private GameObject owner;
	private float nextFiringTime;

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" || other.tag == "Enemy") {
			EquipTo (other.gameObject);
		}
	}

	void EquipTo (GameObject toObject) {
		if (!isEquipped) {
			MiscUtil.DestroyChildrenWithTag (toObject.transform, this.tag);

			allowShoot = true;
			isEquipped = true;
			owner = toObject;
			GetComponent<Rotator> ().StopRotating ();
			transform.SetParent (toObject.transform);
			transform.localRotation = Quaternion.identity;
			Destroy (gameObject, usageDuration);

			Singleton<SoundManager>.Instance.PlaySfx (Singleton<SoundManager>.Instance.pickupCoinSound);
		}
	}

	void Shoot () {
		GameObject bullet = Instantiate (bulletPrefab, transform.TransformPoint (0, 0, 0), transform.rotation);
		Bullet bulletScript = bullet.GetComponent<Bullet> ();
		bulletScript.owner = owner;
		Destroy (bullet, 5);
	}

	void LateUpdate () {
		if (allowShoot && Time.time > nextFiringTime) {
			nextFiringTime = Time.time + fireRate;
			Shoot ();
		}
	}
}
