/*
 * Provides a base pickup that, when a Player-tagged collider enters, shows a floating
 * "+scoreValue" text and destroys itself. Subclasses add sound and scoring before they call the
 * base. The popup is parented to this object's parent, so it outlives the pickup, rises with a
 * DOTween move, and destroys itself when the tween ends.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class EdibleObject : MonoBehaviour {
	public GameObject appearPrefab;
	public GameObject popupTextPrefab;
	public int scoreValue = 1;

	protected virtual void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			PopUpText ();
			Destroy (this.gameObject);
		}
	}

	protected void PopUpText () {
		if (popupTextPrefab == null) {
			return;
		}

		GameObject popupTextObj = Instantiate (popupTextPrefab);
		TextMesh textMesh = popupTextObj.GetComponent<TextMesh> ();
		textMesh.text = string.Format ("+{0}", this.scoreValue);
		popupTextObj.transform.parent = transform.parent;
		popupTextObj.transform.position = new Vector3 (
			transform.position.x,
			transform.position.y + 1,
			transform.position.z
		);
		popupTextObj.transform.DOLocalMoveY (transform.localPosition.y + 2, 0.5f).SetEase(Ease.OutBack).OnComplete (delegate() {
			Destroy (popupTextObj);
		});
	}

	/// <summary>
	/// Removes the collider first so nothing triggers during the hop. It then jumps 1 or 2 times
	/// (the int Random.Range excludes 3) to a point within 4 units on X/Z, and destroys the object
	/// after the 1-second jump.
	/// </summary>
	protected void JumpAndDestroy () {
		Sequence sequence = DOTween.Sequence ();

		Vector3 randomJumpPos = transform.position + new Vector3 (
			UnityEngine.Random.Range (-4.0f, 4.0f), 
			0,
			UnityEngine.Random.Range (-4.0f, 4.0f)
		);
		float jumpPower = UnityEngine.Random.Range (2f, 4f);
		int numJumps = UnityEngine.Random.Range (1, 3);

		sequence.AppendCallback (delegate {
			Destroy (GetComponent<Collider> ());
		});
		sequence.Append (transform.DOJump (randomJumpPos, jumpPower, numJumps, 1));
		sequence.AppendCallback (delegate {
			Destroy (gameObject);
		});
	}

}
