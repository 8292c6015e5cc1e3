using UnityEngine;

/// <summary>
/// Stats screen that slides between y = 0 (open) and y = -1200 (closed).
/// </summary>
public class ExtrasMenu : MonoBehaviour {

	public UILabel ObjectsViewed;
	public UILabel PicturesTaken;
	public UILabel TotalQA;
	public UILabel UniqueQA;
	public UILabel TotalGuesses;
	public UILabel CorrectGuesses;
	
	// Use this for initialization
	void Start () {
	}

	// Whenever screen is opened, update unlockables
	void OnEnable() {
		UpdateStats();
	}
	
	// Whenever screen is closed, reset the screen position without tweening
	void OnDisable() {
		// Snapping closed here means the next toggle starts from -1200 and takes the opening
		// branch.
		transform.localPosition = transform.localPosition.WithY(-1200);
	}
	
	// Do necessary updates to the screen (stats and unlockables)
	public void UpdateStats() {
		Debug.Log("Updating stats...");
		// Update Stats
		ObjectsViewed.text      = "" + PlayerPrefs.GetInt("ObjectsViewed");
		PicturesTaken.text      = "" + PlayerPrefs.GetInt("PicturesTaken");
		TotalQA.text            = "" + PlayerPrefs.GetInt("TotalQA");
		UniqueQA.text           = "" + PlayerPrefs.GetInt("UniqueQA") + " / " + QuestionList.PQLength;
		TotalGuesses.text       = "" + PlayerPrefs.GetInt("TotalGuesses");
		CorrectGuesses.text     = "" + PlayerPrefs.GetInt("QNACorrect");
		
		// Update Unlockables
		this.BroadcastMessage("UpdateUnlockableStatus");
	}

	public void ToggleExtrasMenu() {
		// These are exact float comparisons, so only the two resting positions match. A toggle
		// made mid-tween stops the tween and snaps the screen closed.
		if (transform.localPosition == Vector3.zero) {
			iTween.MoveTo(gameObject, iTween.Hash ("position", transform.localPosition.WithY(-1200), "islocal", true));
		} else if (transform.localPosition.y == -1200) {
			UpdateStats();
			iTween.MoveTo(gameObject, iTween.Hash ("position", transform.localPosition.WithY(0), "islocal", true));
		} else {
			iTween.Stop(gameObject);
			transform.localPosition = transform.localPosition.WithY(-1200);
		}
	}
}
