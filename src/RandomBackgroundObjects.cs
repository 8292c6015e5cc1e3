/*
 * Spawns one random prefab at a time, in an endless loop, on a circle of radius spawnRange around
 * this object. Each object drifts straight through the centre while rotating, is destroyed once it
 * leaves the circle on the far side, and then the next one spawns. While an object moves, the star
 * background's scroll eases toward that object's direction and speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomBackgroundObjects : MonoBehaviour {

	public float spawnRange;
	public GameObject[] potentialChildren;
	public GameObject myChild;
	public MaterialScroller starBackground;
	
	void OnEnable () {
		// Removes an object left from an earlier enable, because disabling stops the coroutine
		// partway through and leaves its object behind.
		if (myChild != null) Destroy(myChild);
		StartCoroutine(SpawnObjects());
	}
	
	IEnumerator SpawnObjects () {
		while (true) {
			yield return StartCoroutine(NewObjectCycle());
		}
	}
	
	IEnumerator NewObjectCycle () {
		Vector3 newSpawnPoint = Vector3.up  * spawnRange;
		// Rotating the up vector by a random whole-degree angle about z picks a point on the
		// circle in the local x-y plane.
		newSpawnPoint = Quaternion.AngleAxis(Random.Range(0, 360), Vector3.forward) * newSpawnPoint;
		GameObject newGo = (GameObject)Instantiate(potentialChildren[Random.Range(0, potentialChildren.Length)]);
		myChild = newGo;
		newGo.transform.parent = transform;
		newGo.transform.localPosition = newSpawnPoint;
 		
 		// These are the integer overloads, so speed is 200 to 599 and rotateSpeed is 1 or 2.
 		float speed = Random.Range(200,600);
 		float rotateSpeed = Random.Range(1,3);
 		
 		// Heading toward the centre makes the object cross the full diameter, 2 × spawnRange,
 		// before the exit test can pass.
 		Vector3 floatDirection = -newGo.transform.localPosition.normalized;
 		
		while (true) {
			newGo.transform.localPosition += floatDirection * speed * Time.deltaTime;
			newGo.transform.RotateAround(Vector3.forward, rotateSpeed * Time.deltaTime);
			if (starBackground != null) {
				// The scroll target is the direction times speed/800; speed 400 gives a target of
				// length 0.5, approached at a rate of 2·deltaTime per frame.
				starBackground.scrollAmount = Vector2.Lerp(starBackground.scrollAmount, new Vector2(floatDirection.x, floatDirection.y) * speed / 800.0f, 2 * Time.deltaTime);
			}
			// The first step already moves the object inward, so this test only passes after the
			// object has gone through the centre and out the other side.
			if (newGo.transform.localPosition.magnitude > spawnRange) {
				Destroy(newGo);
				yield break;
			}
			yield return null;
		}
	}
	
	void Update () {
	
	}
}
