/*
 * Button that swaps MainController's viewer prefab and slides a foreground knob to match whether
 * ProbeObjects is active: local x +50 if it is, -50 if not. The button can be used only when the
 * active node has both viewer prefabs. Update keeps the moon and other icons in step with the name
 * of spawnPivot's first child.
 */
using UnityEngine;
using System.Collections;

public class ModelSwapButton : MonoBehaviour {
	public Transform foregroundSlider;
	public GameObject moonIcon;
	public GameObject otherIcon;
	public GameObject content;
	public Transform spawnPivot;
	public float delayTime = 0.5f;
	private float lastTick;

	void OnEnable() {
		lastTick = Time.realtimeSinceStartup;
		iTween.Stop (foregroundSlider.gameObject);
		foregroundSlider.localPosition = foregroundSlider.transform.localPosition.WithX (MainController.instance.ProbeObjects.activeSelf ? 50 : -50);

		bool hasBothPrefabs = MainController.instance.activeNodeData.mModelViewerPrefab != null && MainController.instance.activeNodeData.mModelSecondaryViewerPrefab != null;
		GetComponent<Collider> ().enabled = hasBothPrefabs;
		content.SetActive (hasBothPrefabs);
	}
	void OnPress(bool isDown){
		if(Application.isPlaying && isDown){
			StartCoroutine(SLIDEME ());
		}
	}
	/// <summary>
	/// Waits one frame, then ignores any press that comes within delayTime seconds of the last
	/// toggle or of OnEnable. realtimeSinceStartup is used so the debounce is not affected by time
	/// scale.
	/// </summary>
	IEnumerator SLIDEME() {
		yield return null;
		if (lastTick > Time.realtimeSinceStartup - delayTime) {
			yield break;
		}
		MainController.instance.ToggleViewerPrefab ();
		lastTick = Time.realtimeSinceStartup;
		iTween.Stop (foregroundSlider.gameObject);
		iTween.MoveTo (foregroundSlider.gameObject, iTween.Hash("x",MainController.instance.ProbeObjects.activeSelf ? 50 : -50, "islocal", true));
	}

	bool IsMoonActive(){
		// Needs at least one child under spawnPivot. The name is upper-cased before matching, so
		// Moon and moon both count.
		return spawnPivot.GetChild (0).name.ToUpper().Contains("MOON");
	}

	void Update () {
		if (content.activeSelf && MainController.instance.isFullscreen && IsMoonActive()) {
			content.SetActive (false);
		}
		if (moonIcon.activeSelf) {
			if (!IsMoonActive()) {
				moonIcon.SetActive (false);
				otherIcon.SetActive (true);
			} else if (!content.activeSelf && !MainController.instance.isFullscreen) {
				content.SetActive (true);
			}
		} else if (IsMoonActive ()) {
			moonIcon.SetActive (true);
			otherIcon.SetActive (false);
		}
	}
}
