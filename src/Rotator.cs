using UnityEngine;

/// <summary>
/// Spins its object around the vertical axis until StopRotating is called.
/// </summary>
public class Rotator : MonoBehaviour
{
	// Degrees a second.
	public float speed = 90f;

	private bool isRotating = true;

	public void StopRotating()
	{
		isRotating = false;
	}

	void Update()
	{
		if (isRotating)
		{
			transform.Rotate(new Vector3(0, speed, 0) * Time.deltaTime);
		}
	}
}
