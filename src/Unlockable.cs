/*
 * Compares a saved counter, chosen by mUnlockType, with maxCount to decide whether the item is
 * unlocked, and sets the lock symbol, progress bar and count label to match.
 */
using UnityEngine;

[System.Serializable]
public class Unlockable : MonoBehaviour {

	public enum UnlockType
	{
		CorrectGuesses,
		ViewObjects,
	}

	public GameObject LockSymbol;

	public UISlider progressBar;

	public UILabel progessCountLabel;

	public UnlockType mUnlockType;

	public int maxCount;

	private bool imUnlocked = false;
	
	public bool isUnlocked
	{
		get
		{ 
			// A true result is cached and PlayerPrefs is not read again; while the item is locked,
			// every read checks the counter again.
			if(imUnlocked)return imUnlocked; 

			UpdateUnlockableStatus();

			return imUnlocked; 
		}
	}
	// Use this for initialization
	void OnEnable () {
	
		UpdateUnlockableStatus();
	}

	void UpdateUnlockableStatus()
	{
		int count = 0;
		switch(mUnlockType)
		{
		case UnlockType.CorrectGuesses:
			count = PlayerPrefs.GetInt("QNACorrect");
			break;
		case UnlockType.ViewObjects:
			count = PlayerPrefs.GetInt("ObjectsViewed");
			break;
		}
		
		float perc = (count/(float)maxCount);
		
		// A count of 3 against 10 shows 0.3 and "3 / 10"; with maxCount 0, even a missing key
		// (read as 0) takes the unlocked branch.
		if(count >= maxCount)
		{
			progessCountLabel.text = LanguageAssets.GetText("unlocked");
			LockSymbol.SetActiveRecursively(false);
			progressBar.sliderValue = 1.0f;
			imUnlocked = true;
		}
		else
		{
			progressBar.sliderValue = perc;
			progessCountLabel.text = count +" / " +maxCount;
			LockSymbol.SetActiveRecursively(true);
			imUnlocked = false;
		}
	}
}
