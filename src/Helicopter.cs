/*
 * Flies a helicopter over two legs, from startPoint to midPoint to endPoint, either carrying cargo
 * on a cable to drop or collecting a passenger. Each leg lasts flyDistance / 2 / flySpeed. Arrival
 * at midPoint is announced through EventManager events that this instance listens for, which
 * triggers the cargo drop or the pickup. After that, ContinueFlyToEnd flies the second leg and
 * destroys the helicopter. The blades spin every frame.
 */
using DG.Tweening;
using UnityEngine;

public class Helicopter : Plane {
	public Transform blades;
	public GameObject pickupParticlePrefab;
	public float bladesSpeed = 5;
	public float cableLength = 8;

	GameObject cargo;
	GameObject passenger;

	void Start () {
		// Plays the engine loop only when the sound preference is on (1 by default), with audible
		// range set from the flight; flyHeight 10 and flyDistance 100 give 10 and 90.
		if (PlayerPrefs.GetInt (Constants.PrefKeySound, 1) == 1) {
			GetComponent<AudioSource> ().Play ();
			GetComponent<AudioSource> ().minDistance = flyHeight;
			GetComponent<AudioSource> ().maxDistance = flyDistance - flyHeight;
		}
	}

	void OnEnable () {
		EventManager.StartListening ("ArrivedDroppingPoint", OnArrivedDroppingPoint);
		EventManager.StartListening ("ArrivedPickupPoint", OnArrivedPickingUp);
		EventManager.StartListening ("CompletedPickingUp", OnCompletedPickingUp);
	}

	void OnDisable () {
		EventManager.StopListening ("ArrivedDroppingPoint", OnArrivedDroppingPoint);
		EventManager.StopListening ("ArrivedPickupPoint", OnArrivedPickingUp);
		EventManager.StopListening ("CompletedPickingUp", OnCompletedPickingUp);
	}

	/// <summary>
	/// The path is generated first, ahead of the fly method that reads startPoint and midPoint; the
	/// cable and cargo are hung before takeoff.
	/// </summary>
	public void BringCargo (GameObject cargo, Vector3 droppingPos) {
		GenerateRandomFlyPath (droppingPos);

		MakeCableToHangCargo ();
		AttachCargo (cargo);

		FlyToDroppingPoint (droppingPos);
	}

	public void ComeToPickUp (GameObject passenger, Vector3 pickUpPos) {
		GenerateRandomFlyPath (pickUpPos);
		this.passenger = passenger;

		FlyToPickupPoint (pickUpPos);
	}

	void FlyToDroppingPoint (Vector3 droppingPoint) {
		// Example: flyDistance 100 and flySpeed 10 give 5 seconds per leg.
		float halfDuration = flyDistance / 2 / flySpeed;

		// Faces the direction of travel and snaps to the start before the tween begins.
		transform.localRotation = Quaternion.LookRotation (midPoint - startPoint);
		transform.localPosition = startPoint;

		// Move helicopter
		transform.DOLocalMove (midPoint, halfDuration).OnComplete (delegate() {
			EventManager.TriggerEvent ("ArrivedDroppingPoint");
		});
	}

	void FlyToPickupPoint (Vector3 pickupPoint) {
		float halfDuration = flyDistance / 2 / flySpeed;

		transform.localRotation = Quaternion.LookRotation (midPoint - startPoint);
		transform.localPosition = startPoint;

		// Move helicopter
		transform.DOLocalMove (midPoint, halfDuration).OnComplete (delegate() {
			EventManager.TriggerEvent ("ArrivedPickupPoint");
		});
	}

	void OnArrivedDroppingPoint () {
		DropCargo ();
		ContinueFlyToEnd ();
	}

	void AttachCargo (GameObject newCargo) {
		cargo = newCargo;
		cargo.transform.SetParent (this.transform);
		cargo.transform.localRotation = Quaternion.identity;
		// Hangs the cargo cableLength below the rotor origin, with gravity off while carried.
		cargo.transform.localPosition = Vector3.zero + new Vector3 (0f, -this.cableLength, 0);
		cargo.GetComponent<Rigidbody> ().useGravity = false;
	}

	void MakeCableToHangCargo () {
		Material solidWhite = new Material (Shader.Find ("Diffuse"));
		solidWhite.color = new Color (1, 1, 1, 1);

		GameObject cable = GameObject.CreatePrimitive (PrimitiveType.Cube);
		// Removes the cable's collider so the cable never triggers or blocks anything.
		Destroy (cable.GetComponent<Collider> ());
		cable.layer = 12;
		cable.transform.SetParent (transform);
		cable.GetComponent<MeshRenderer> ().material = solidWhite;
		// A unit cube scaled to cableLength and centred at half that depth spans from the origin
		// down to the cargo; cableLength 8 spans 0 to -8.
		cable.transform.localScale = new Vector3 (0.1f, cableLength, 0.1f);
		cable.transform.localPosition = new Vector3 (0, -cableLength / 2, 0);
	}

	void DropCargo () {
		// Reparents the cargo to the helicopter's parent so it stays when the helicopter is
		// destroyed, and turns gravity on so it falls.
		cargo.transform.SetParent (this.transform.parent);
		cargo.GetComponent<Rigidbody> ().useGravity = true;
	}

	void ContinueFlyToEnd () {
		float halfDuration = flyDistance / 2 / flySpeed;
		// Starts the second leg exactly at midPoint, facing toward endPoint.
		transform.localRotation = Quaternion.LookRotation (endPoint - midPoint);
		transform.localPosition = midPoint;

		// Move helicopter
		transform.DOLocalMove (endPoint, halfDuration).OnComplete (delegate() {
			Destroy (gameObject);
		});
	}

	void OnArrivedPickingUp () {
		PickupCustomer ();
	}

	void PickupCustomer () {
		Instantiate (pickupParticlePrefab, passenger.transform.position, pickupParticlePrefab.transform.rotation);
		Sequence sequence = DOTween.Sequence ();
		// Waits for the particle system's main duration before hiding the passenger, then 1 more
		// second before the helicopter flies off.
		sequence.PrependInterval (pickupParticlePrefab.GetComponent<ParticleSystem> ().main.duration);
		sequence.AppendCallback (delegate() {
			passenger.SetActive (false);
		});
		sequence.AppendInterval (1);
		sequence.AppendCallback (delegate() {
			EventManager.TriggerEvent ("CompletedPickingUp");
		});
	}

	void OnCompletedPickingUp () {
		ContinueFlyToEnd ();
	}

	void Update () {
		// bladesSpeed counts revolutions per second: 5 gives 1800 degrees per second.
		blades.Rotate (new Vector3 (0, bladesSpeed * 360, 0) * Time.deltaTime);
	}
}
