/*
 * Also runs in the editor; after other updates it copies the chosen axis of the local scale onto
 * all three axes, so (2, 5, 1) with Y becomes (5, 5, 5).
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleSet : MonoBehaviour
{
	public enum Axis
	{
		X,
		Y,
		Z,
	};

	public Axis setAxisTo;

	// Update is called once per frame
	void LateUpdate ()
	{
		float val = 0.0f;
		switch(setAxisTo)
		{
		case Axis.X:
			val = transform.localScale.x;
			break;
		case Axis.Y:
			val = transform.localScale.y;
			break;
		case Axis.Z:
			val = transform.localScale.z;
			break;
		}

		transform.localScale = Vector3.one * val;
	}
}
