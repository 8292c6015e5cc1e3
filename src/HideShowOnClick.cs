/*
 * On click, applies HideThese, ShowThese, HideSingle and ShowSingle in that order and skips null
 * entries, so an object in two lists ends in the state of the later one.
 */
using UnityEngine;

public class HideShowOnClick : MonoBehaviour {

	public GameObject[] HideThese;
	public GameObject[] ShowThese;
	public GameObject[] HideSingle;
	public GameObject[] ShowSingle;
	
	void OnClick() {
		foreach (GameObject go in HideThese) {
			if (go != null)
				go.SetActive(false);
		}
		foreach (GameObject go in ShowThese) {
			if (go != null)
				go.SetActive(true);
		}
		foreach (GameObject go in HideSingle) {
			if (go != null)
				go.SetActive(false);
		}
		foreach (GameObject go in ShowSingle) {
			if (go != null)
				go.SetActive(true);
		}
	}
}
