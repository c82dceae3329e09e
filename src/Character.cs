/*
 * Runs a character that moves on a cell grid, where a cell (x, y) sits at local position
 * (x·cellSize, y, y·cellSize) on the X/Z plane. ShowUpAtCell places the character and plays a
 * spawn effect, keeping state DEAD with the mesh hidden until the effect ends, then sets it IDLE.
 * After that, MoveOneCell moves it one cell at a time through a coroutine that sets state to
 * MOVING and then FINISHED_MOVING. The state field gates movement, and SetState mirrors IDLE and
 * MOVING onto Animator triggers when an Animator exists. Die stops every coroutine, hides the mesh
 * and collider, and spawns an explosion.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Character : MonoBehaviour {

	/// <summary>
	/// UP, RIGHT, DOWN and LEFT run clockwise as 0 to 3; UNDEFINED makes MoveOneCell do nothing.
	/// </summary>
	public enum Direction {
		UNDEFINED = -1,
		UP = 0,
		RIGHT = 1,
		DOWN = 2,
		LEFT = 3,
	}

	/// <summary>
	/// Only MOVING and DEAD block MoveOneCell, so IDLE and FINISHED_MOVING both allow a new step.
	/// </summary>
	public enum State {
		IDLE = -1,
		MOVING = 0,
		FINISHED_MOVING = 1,
		DEAD = 2,
	}

	public Vector2 startCell;
	public GameObject showUpParticle;

	[HideInInspector]
	public Vector2 currentCell;
	public float startSpeed = 5.0f;
	[HideInInspector]
	public float speed = 2.5f;
	[HideInInspector]
	public float cellSize;

	[HideInInspector]
	public Direction currentHeading;
	[HideInInspector]
	public Direction nextHeading;
	[HideInInspector]
	public State state;

	protected Coroutine moveToCoroutine;
	/// <summary>
	/// Holds the local position recorded at the moment Die runs.
	/// </summary>
	protected Vector3 deadPosition;

	// Use this for initialization
	void Start () {
		speed = startSpeed;
		currentCell.x = startCell.x;
		currentCell.y = startCell.y;
	}

	/// <summary>
	/// Resets the heading to UP, clears nextHeading and puts the character at ground height y = 0
	/// before the appear effect starts.
	/// </summary>
	public virtual void ShowUpAtCell (Vector2 cellPos, float cellSize) {
		this.cellSize = cellSize;
		this.currentCell = cellPos;
		currentHeading = Direction.UP;
		nextHeading = Direction.UNDEFINED;

		transform.localPosition = new Vector3 (cellPos.x * cellSize, 0, cellPos.y * cellSize);
		transform.rotation = Quaternion.identity;
		StartCoroutine (AppearFromSky());
	}

	/// <summary>
	/// Needs a child MeshRenderer, a BoxCollider and a ParticleSystem under showUpParticle; waits
	/// for that system's main duration before showing the character.
	/// </summary>
	protected IEnumerator AppearFromSky () {
		Renderer renderer = GetComponentInChildren<MeshRenderer> ();
		state = State.DEAD;
		renderer.enabled = false;

		GameObject showUpObj = Instantiate (showUpParticle, transform.position, showUpParticle.transform.rotation);
		yield return new WaitForSeconds (showUpObj.GetComponentInChildren<ParticleSystem> ().main.duration);
		Destroy (showUpObj);
		renderer.enabled = true;

		// Re-enables the collider that ExplodeAndDisappear turned off, so a respawned character
		// can collide again.
		GetComponent<BoxCollider> ().enabled = true;
		SetState (State.IDLE);
	}

	protected IEnumerator DisappearIntoSky () {
		yield return null;
	}

    /// <summary>
    /// Maps the heading to a yaw: UP 0, RIGHT 270, DOWN 180, and any other value, UNDEFINED
    /// included, 90.
    /// </summary>
    public void Turn(Direction toDirection)
    {
		currentHeading = toDirection;

		if (toDirection == Direction.UP) {
			transform.rotation = Quaternion.Euler (0, 0, 0);
		} else if (toDirection == Direction.RIGHT) {
			transform.rotation = Quaternion.Euler (0, 270, 0);
		} else if (toDirection == Direction.DOWN) {
			transform.rotation = Quaternion.Euler (0, 180, 0);
		} else {
			transform.rotation = Quaternion.Euler (0, 90, 0);
		}
    }

	public void MoveOneCell (Direction direction) {
		// The heading is stored even when the guard below rejects the move.
		currentHeading = direction;

		if (state == State.MOVING || state == State.DEAD || direction == Direction.UNDEFINED) {
			return;
		}

		// Example: cellSize 2 and speed 5 give 0.4 seconds per cell.
		float duration = cellSize / speed;

        Turn(direction);

        Vector2 movingToCell = MiscUtil.FindDestinationCell (currentCell, direction);
		// Keeps the current height, so only X and Z change; target cell (3, 4) with cellSize 2
		// gives x 6, z 8.
		Vector3 toPos = new Vector3 (movingToCell.x * cellSize, transform.localPosition.y, movingToCell.y * cellSize);

		// Stops a leftover move coroutine so two lerps never write the position at once.
		if (moveToCoroutine != null) {
			StopCoroutine (moveToCoroutine);
		}
		moveToCoroutine = StartCoroutine (this.MoveTo (toPos, duration));
	}

	/// <summary>
	/// Interpolates with t = elapsed / duration, then snaps to toPos so the final position is
	/// exact; a zero duration skips the loop and snaps at once.
	/// </summary>
	protected IEnumerator MoveTo (Vector3 toPos, float duration) {
		float startTime = Time.time;
		Vector3 fromPos = transform.localPosition;

		SetState (State.MOVING);
		while (Time.time < startTime + duration) {
			transform.localPosition = Vector3.Lerp (fromPos, toPos, (Time.time - startTime) / duration);
			yield return null;
		}

		transform.localPosition = toPos;
		SetState (State.FINISHED_MOVING);
	}

	/// <summary>
	/// Looks up the Animator on every call. FINISHED_MOVING and DEAD change only the state and fire
	/// no trigger.
	/// </summary>
	public void SetState (State newState) {
		state = newState;
		Animator animator = GetComponentInChildren<Animator> ();

		if (animator == null) {
			return;
		}

		if (newState == State.IDLE) {
			// Clears a pending Run trigger so it cannot fire after Idle.
			animator.ResetTrigger ("Run");
			animator.SetTrigger ("Idle");
		} else if (newState == State.MOVING) {
			animator.SetTrigger ("Run");
		}
	}

	/// <summary>
	/// Halts the character mid-cell where it stands, without snapping to the cell.
	/// </summary>
	public void Stop () {
		if (moveToCoroutine != null) {
			StopCoroutine (moveToCoroutine);
		}
		SetState (State.IDLE);
	}

	public virtual void Die () {
		// Cancels movement and any appear sequence still running before the character is marked
		// dead.
		StopAllCoroutines ();

		SetState (Character.State.DEAD);
		deadPosition = transform.localPosition;

		ExplodeAndDisappear ();

		// Destroy weapon
		MiscUtil.DestroyChildrenWithTag (this.transform, "Weapon");
	}

	public bool IsDead () {
		return (state == State.DEAD);
	}

	protected void ExplodeAndDisappear () {
		// Parents the explosion to this object's parent so it does not depend on this character's
		// hierarchy.
		GameObject explosionObject = Instantiate (Singleton<UIManager>.Instance.pixelExplosionParticlePrefab);
		explosionObject.transform.parent = transform.parent;
		explosionObject.transform.position = transform.position;

        Renderer renderer = GetComponentInChildren<MeshRenderer> ();
        renderer.enabled = false;

		GetComponent<BoxCollider> ().enabled = false;
	}

	/// <summary>
	/// Briefly hands the body to physics with a random upward launch and spin, then after 1 second
	/// restores a kinematic trigger.
	/// </summary>
	protected IEnumerator KickedUp () {
		float duration = 1;
		GetComponent<Rigidbody> ().isKinematic = false;
		GetComponent<Rigidbody> ().useGravity = true;
		GetComponent<BoxCollider> ().isTrigger = false;
		GetComponent<Rigidbody> ().velocity = new Vector3 (Random.Range (-10.0f, 10.0f), Random.Range (20.0f, 40.0f), Random.Range (-10.0f, 10.0f));
		GetComponent<Rigidbody> ().AddTorque (new Vector3 (Random.Range (-30.0f, 30.0f), Random.Range (-30.0f, 30.0f), Random.Range (-30.0f, 30.0f)), ForceMode.Impulse);
		yield return new WaitForSeconds (duration);
		GetComponent<BoxCollider> ().isTrigger = true;
		GetComponent<Rigidbody> ().useGravity = false;
		GetComponent<Rigidbody> ().isKinematic = true;
	}

	protected IEnumerator KickedUpAndDisappear () {
		float duration = 1;
		GetComponent<Rigidbody> ().isKinematic = false;
		GetComponent<Rigidbody> ().useGravity = true;
		GetComponent<BoxCollider> ().isTrigger = false;
		GetComponent<Rigidbody> ().velocity = new Vector3 (Random.Range (-10.0f, 10.0f), Random.Range (20.0f, 40.0f), Random.Range (-10.0f, 10.0f));
		GetComponent<Rigidbody> ().AddTorque (new Vector3 (Random.Range (-30.0f, 30.0f), Random.Range (-30.0f, 30.0f), Random.Range (-30.0f, 30.0f)), ForceMode.Impulse);
		yield return new WaitForSeconds (duration);
		GetComponent<BoxCollider> ().isTrigger = true;
		GetComponent<Rigidbody> ().useGravity = false;
		GetComponent<Rigidbody> ().isKinematic = true;

		Renderer renderer = GetComponentInChildren<MeshRenderer> ();
		renderer.enabled = false;
	}

	/// <summary>
	/// Stops at a Teleport trigger, then 0.5 seconds later sets FINISHED_MOVING so the next move is
	/// allowed.
	/// </summary>
	protected virtual void OnTriggerEnter (Collider other) {
		if (other.tag == "Teleport") {
			Stop ();
			Invoke ("ContinueMoving", 0.5f);
		}
	}

	void ContinueMoving () {
		SetState (State.FINISHED_MOVING);
	}
}
