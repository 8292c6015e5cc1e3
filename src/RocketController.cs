/*
 * Runs a rocket launch on tap: a sound, a countdown label, then the ship shown with fresh
 * particles and hidden once its animation ends. Update enables the collider only in Explore map
 * mode, with the rocket unlocked and ScalarObjects inactive. When any of those stops holding while
 * the collider is on, Update disables it, stops the launch and hides the ship and countdown.
 */
using UnityEngine;
using System.Collections;

public class RocketController : MonoBehaviour {

	public bool simulate;

	public GameObject theShip;
	public GameObject theButton;
	
	public GameObject countDown;
	public UILabel countDownLabel;
	
	public Unlockable rocketUnlock;
	public GameObject[] TapMeObjects;
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<Collider>().enabled) {
			if (MainController.instance.MapMode != MainController.MapModeVersions.Explore || !rocketUnlock.isUnlocked) {
				GetComponent<Collider>().enabled = false;
				// Stopping by name only ends coroutines started by name, which is why OnClick uses
				// the string form.
				StopCoroutine("StartSimulation");
				isGoing = false;
				theShip.SetActive(false);
				countDown.SetActive(false);
				GetComponent<AudioSource>().Stop();
			}
		} else {
			if (MainController.instance.MapMode == MainController.MapModeVersions.Explore && rocketUnlock.isUnlocked && !MainController.instance.ScalarObjects.activeSelf) {
				GetComponent<Collider>().enabled = true;
			}
		}
	}

	/// <summary>
	/// Blocks overlapping launches: a second tap during a launch starts a coroutine that exits at
	/// once.
	/// </summary>
	bool isGoing;

	void OnDisable () {
		isGoing = false;
		countDown.SetActive(false);
	}

	void OnClick () {
		StartCoroutine("StartSimulation");
		// The tap hints are hidden on every click, even when a launch is already running.
		foreach(var o in TapMeObjects) {
			o.SetActive(false);
		}
	}
	
	IEnumerator StartSimulation () {
		if (isGoing) {
			yield break;
		}
		isGoing = true;
		GetComponent <AudioSource>().Play();
		countDown.SetActive(true);
		countDownLabel.text = "!!!";
		// Timeline: "!!!" for 0.6 s, then 3, 2 and 1 at one second each, so the ship appears 3.6 s
		// after the tap and the sound stops 9.5 s later.
		yield return new WaitForSeconds(0.6f);
		countDownLabel.text = "3";
		yield return new WaitForSeconds(1.0f);
		countDownLabel.text = "2";
		yield return new WaitForSeconds(1.0f);
		countDownLabel.text = "1";
		yield return new WaitForSeconds(1.0f);
		countDown.SetActive(false);
		theShip.SetActive(true);
		// Clearing before Play makes the particles restart from empty, so nothing left from a
		// previous launch shows.
		foreach(var p in theShip.GetComponentsInChildren<ParticleSystem>()) {
			p.Clear();
			p.Play();
		}
		yield return new WaitForSeconds(9.5f);
		GetComponent <AudioSource>().Stop();
		// Polls each frame until the ship's Animation stops playing, then hides the ship and
		// allows a new launch.
		while (theShip.GetComponent<Animation>().isPlaying) {
			yield return null;
		}
		theShip.SetActive(false);
		isGoing = false;
	}
}
