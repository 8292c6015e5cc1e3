/*
 * On start, shrinks the object linearly to zero over 0.25 seconds of real time and then destroys
 * it.
 */
using UnityEngine;
using System.Collections;

public class SelectOrb : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		StartCoroutine(KILLME());
	}
	
	IEnumerator KILLME()
	{

		float fadeTime = 0.25f;
		// Only the X scale is read; all three axes shrink from that one value.
		float startScale = transform.localScale.x;
		
		float startTime = Time.realtimeSinceStartup;
		
		while(Time.realtimeSinceStartup < startTime + fadeTime)
		{
			transform.localScale = startScale* Vector3.one * (1.0f - ((Time.realtimeSinceStartup - startTime)/(fadeTime)));

			yield return null;
		}
						
		
		Destroy(gameObject);
	}


}
