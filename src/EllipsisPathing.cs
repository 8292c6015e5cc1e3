using UnityEngine;

/// <summary>
/// Moves its object round its parent on an ellipse in the parent's x-z plane, speed orbits a
/// second. Radii left at 0 are the object's distance from its parent at start.
/// </summary>
public class EllipsisPathing : MonoBehaviour
{
	public float speed = 0.1f;
	public float xRadius;
	public float zRadius;
	float angle;

	void Start()
	{
		Vector3 p = transform.localPosition;
		float distance = new Vector2(p.x, p.z).magnitude;
		if (xRadius == 0)
			xRadius = distance;
		if (zRadius == 0)
			zRadius = distance;
		angle = Mathf.Atan2(p.z, p.x);
	}

	void Update()
	{
		angle += speed * 2 * Mathf.PI * Time.deltaTime;
		transform.localPosition = new Vector3(Mathf.Cos(angle) * xRadius, transform.localPosition.y, Mathf.Sin(angle) * zRadius);
	}
}
