/*
 * Starts a coroutine on each enable that ends at once; the component has no other effect.
 */
using UnityEngine;
using System.Collections;

public class RequireSolarChartHelp : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	void OnEnable () {
		StartCoroutine(DoStuff());
	}
	
	IEnumerator DoStuff() {
		yield break;
	}
}
