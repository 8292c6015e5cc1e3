using UnityEngine;

public class ScalePulse : MonoBehaviour {

	public float shift;

	public float startScale = 20.0f;
	public float endScale = 25.0f;
	public float speed = 1.0f;

	// Update is called once per frame
	void Update () {
		// Keeps the phase offset within one half-cycle at speed 1.
		shift = Mathf.Clamp01(shift);

		//will pull values from 0, 1
		float wiggleVec = Mathf.Sin((Time.timeSinceLevelLoad + 2* shift) * Mathf.PI * speed) / 2f + 0.5f;

		float rayDelta = endScale - startScale;

		transform.localScale = Vector3.one * (startScale + rayDelta * wiggleVec);
	}
}
