/*
 * Runs a gift box that picks a random material and then falls until its first collision. That
 * collision removes its Rigidbody so it stays put, shows the free-gift UI, and starts an endless
 * loop of a 3-second pause, a small hop and a jump sound. It opens once, either by a mouse click
 * after landing or through the ClickedButtonGiftBox event: it shakes, punches its scale,
 * broadcasts numRewardedCoins, then destroys itself.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class GiftBox : MonoBehaviour {
	public int numRewardedCoins = 100;
	public GameObject giftBoxModel;
	public Material[] boxMaterials;

	private bool isTouchedGround;
	private bool isOpened;

	void Start () {
		// The int Random.Range excludes the upper bound, so any index from 0 to Length-1 is
		// possible; the array must not be empty.
		Material toMaterial = boxMaterials [UnityEngine.Random.Range (0, boxMaterials.Length)];
		giftBoxModel.GetComponent<MeshRenderer> ().material = toMaterial;
	}

	void OnEnable () {
		EventManager.StartListening ("ClickedButtonGiftBox", OpenGiftBox);
	}

	void OnDisable () {
		EventManager.StopListening ("ClickedButtonGiftBox", OpenGiftBox);
	}

	void OnCollisionEnter (Collision myCollision) {
		Destroy (GetComponent<Rigidbody> ());

		// The flag makes later collisions skip the UI and hop setup.
		if (!isTouchedGround) {
			Singleton<UIManager>.Instance.ShowFreeGift ();
			Sequence sequence = DOTween.Sequence ();
			sequence.SetLoops (-1);
			sequence.AppendInterval (3);
			sequence.Append (transform.DOLocalJump (transform.localPosition, 1f, 1, 0.2f));
			sequence.AppendCallback (delegate() {
				Singleton<SoundManager>.Instance.PlaySfx (Singleton<SoundManager>.Instance.jumpSound);
			});
			isTouchedGround = true;
		}
	}

	void OnMouseDown () {
		// A click works only after landing; the event path calls OpenGiftBox directly, with no
		// landing check.
		if (!isOpened && isTouchedGround) {
			OpenGiftBox ();
			isOpened = true;
		}
	}

	/// <summary>
	/// Once only: shake, punch, then award numRewardedCoins through the OpenedGiftBox event and
	/// destroy the box.
	/// </summary>
	public void OpenGiftBox () {
		if (isOpened) {
			return;
		}
		isOpened = true;
		Sequence sequence = DOTween.Sequence ();

		sequence.AppendCallback (delegate() {
			EventManager.TriggerEvent ("TouchedGiftBox");
		});

		sequence.AppendCallback (delegate() {
			Singleton<SoundManager>.Instance.PlaySfx (Singleton<SoundManager>.Instance.shakeSound);
		});
		sequence.Append (transform.DOShakeRotation (2, 20f, 60, 10, true));

		sequence.Append (transform.DOPunchScale (new Vector3 (3, 3, 3), 0.1f, 20, 1f));

		sequence.AppendCallback (delegate() {
			Singleton<SoundManager>.Instance.PlaySfx (Singleton<SoundManager>.Instance.fireworksSound);
			EventManager.TriggerEvent ("OpenedGiftBox", this.numRewardedCoins);
		});

		sequence.AppendCallback (delegate() {
			Destroy (gameObject);
		});
	}
}
