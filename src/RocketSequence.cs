/*
 * Runs the rocket launch sequence. The launch button stays visible only while the rocket unlock is
 * met and no launch is playing. A click or the startAnimation flag starts one coroutine that
 * raises the launch assembly, waits on space tweens and a pause, brings it back, and then restores
 * the button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RocketSequence : MonoBehaviour {

	public Transform startPosition;
	public Transform endPosition;
	public GameObject launchButton;
	public GameObject launchAssembly;
	public Unlockable rocketUnlock;

	public bool startAnimation = false;

	/// <summary>
	/// Prevents overlapping launches; it is set for the whole coroutine and cleared at its end or
	/// on disable.
	/// </summary>
	bool isPlaying = false;

	// Update is called once per frame
	void Update () {
	
		if(launchButton.activeSelf)
		{
			if(isPlaying || !rocketUnlock.isUnlocked)
			{
				launchButton.SetActive(false);
			}
		}
		else
		{
			if(!isPlaying && rocketUnlock.isUnlocked)
			{
				launchButton.SetActive(true);
			}
		}

		if(startAnimation)
		{
			// Cleared before playing so that each set of the flag fires a single launch.
			startAnimation = false;
			PlayAnimation();
		}

	}

	void OnDisable()
	{
		isPlaying = false;
		launchAssembly.SetActive(false);
		GetComponent<AudioSource>().Stop();
	}

	void OnClick()
	{
		PlayAnimation();
	}

	void PlayAnimation()
	{
		//if already playing, do nothing
		if(isPlaying)
			return;

		//set is playing, start sequence.
		StartCoroutine(AnimationSequence());
	}

	IEnumerator AnimationSequence()
	{
		// Set before the first yield, so it is already true when StartCoroutine returns and a
		// second click in the same frame is ignored.
		isPlaying = true;

		GetComponent<AudioSource>().Play();
		launchButton.SetActive(false);

		launchAssembly.transform.position = startPosition.position;
		launchAssembly.SetActive(true);

		StartCoroutine(MainController.instance.TweenShowSpace());

		float startTime = Time.realtimeSinceStartup;
		float totalTime = 3.0f;

		// Timing uses real time, so Time.timeScale has no effect; at 1.5 s elapsed, r is 0.5 and
		// the assembly sits halfway.
		while(Time.realtimeSinceStartup - startTime < totalTime)
		{
			float r = (Time.realtimeSinceStartup - startTime) / totalTime;

			launchAssembly.transform.position = Vector3.Lerp(startPosition.position, endPosition.position, r);

			yield return null;
		}
	
		yield return StartCoroutine(MainController.instance.TweenHideSpace());

		yield return new WaitForSeconds(9);


		yield return StartCoroutine(MainController.instance.TweenShowSpace());

		startTime = Time.realtimeSinceStartup;
		
		while(Time.realtimeSinceStartup - startTime < totalTime)
		{
			float r = (Time.realtimeSinceStartup - startTime) / totalTime;
			
			launchAssembly.transform.position = Vector3.Lerp(endPosition.position, startPosition.position, r);
			
			yield return null;
		}

		yield return StartCoroutine(MainController.instance.TweenHideSpace());

		launchAssembly.SetActive(false);
		launchButton.SetActive(true);
		isPlaying = false;
	}
}
