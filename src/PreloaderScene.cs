/*
 * Logs device details, waits until RestoreDatasets reports done, then loads mainSceneName
 * asynchronously and copies the load progress onto the loading bar each frame.
 */
using UnityEngine;
using System.Collections;

public class PreloaderScene : MonoBehaviour {

	public string mainSceneName;
	
	public UISlider loadingBar;

	AsyncOperation loadingOp;
	
	// Use this for initialization
	void Start () {
		Debug.Log("model: " + SystemInfo.deviceModel);
		Debug.Log("type: " + SystemInfo.deviceType);
		Debug.Log("mem: " + SystemInfo.graphicsMemorySize);
		Debug.Log("mem2: " + SystemInfo.systemMemorySize);
		StartCoroutine(LoadScene());
	}
	
	IEnumerator LoadScene () {
		// Polls the static flag once per frame, so the scene load does not begin until the flag
		// becomes true.
		while (!RestoreDatasets.isDone) {
			yield return null;
		}
		loadingOp = Application.LoadLevelAsync(mainSceneName);
		while (!loadingOp.isDone) {
			loadingBar.sliderValue = loadingOp.progress;
			yield return null;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
