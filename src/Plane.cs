using UnityEngine;

/* An object that flies from one point to another. It is used as an indicator for upcoming missiles. */
public class Plane : MonoBehaviour {
	
	public float flySpeed = 5;

	public float flyHeight = 10;

	public float flyDistance = 60;

	protected Vector3 midPoint;

	// this point is calculated based on the midpoint
	protected Vector3 startPoint;

	// this point is calculated based on the midpoint
	protected Vector3 endPoint;

	/// <summary>
	/// Builds a straight pass at flyHeight through the reference point in a random direction, so
	/// the plane always crosses over the target.
	/// </summary>
	protected void GenerateRandomFlyPath(Vector3 midPointReference)
	{
		// everything randomly generated around the midpoint reference
		midPoint = new Vector3(midPointReference.x, 
			flyHeight,
			midPointReference.z);

		float halfDistance = flyDistance/2;
		// With flyDistance 60, start and end each sit 30 units from the midpoint on opposite
		// sides, for example angle 0 gives x+30 and x-30.
		float angle = Random.Range(0f, 2 * Mathf.PI);
		
		// start and endpoints are half the fly distance away from the midpoint
		startPoint.x = midPoint.x + Mathf.Cos(angle) * halfDistance;
		startPoint.y = flyHeight;
		startPoint.z = midPoint.z + Mathf.Sin(angle) * halfDistance;
		
		endPoint.x = midPoint.x - Mathf.Cos(angle) * halfDistance;
		endPoint.y = flyHeight;
		endPoint.z = midPoint.z - Mathf.Sin(angle) * halfDistance;
		
	}
}
