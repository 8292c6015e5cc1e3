/*
 * Spins the object every frame at a frame-rate-independent speed, locally or globally.
 */
using UnityEngine;

public class PlanetRotate : MonoBehaviour {

    public Vector3 rotateAmount;
    public bool isLocal = true;

	void Update () {
        transform.Rotate(rotateAmount * Time.deltaTime, (isLocal ? Space.Self : Space.World));
    }
}
