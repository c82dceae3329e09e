using UnityEngine;

public class MissileTarget : MonoBehaviour {
	public float blinkOnRate = 0.3f;
	public float blinkOffRate = 0.1f;

	private Renderer meshRenderer;

	// Use this for initialization
	void Start () {
		meshRenderer = GetComponentInChildren<Renderer>();
	}

	// Update is called once per frame
	void Update () {
		// Hidden for the first blinkOffRate of every blinkOnRate cycle: 0.1 s off, 0.2 s on with
		// the defaults.
		if (Time.fixedTime % blinkOnRate < blinkOffRate) {
			meshRenderer.enabled = false;
		} else {
			meshRenderer.enabled = true;
		}
	}
}
