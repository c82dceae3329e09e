using UnityEngine;

/// <summary>
/// On the main camera: eases the camera toward its target's position plus an offset, each frame
/// after everything has moved. Without a target the camera stays where it is.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	// Where the camera sits relative to the target.
	public Vector3 offset = new Vector3(0f, 20f, -10f);
	// How fast the camera closes the gap; the share covered each frame is damping * deltaTime.
	public float damping = 5f;

	private Transform target;

	public void Follow(Transform newTarget)
	{
		target = newTarget;
	}

	public void UnFollow()
	{
		target = null;
	}

	/// <summary>
	/// The followed transform, or null when the camera follows nothing.
	/// </summary>
	public Transform GetTarget()
	{
		return target;
	}

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}

		Vector3 wantedPosition = target.position + offset;
		transform.position = Vector3.Lerp(transform.position, wantedPosition, System.Math.Min(1f, damping * Time.deltaTime));
	}
}
