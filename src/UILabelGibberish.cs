/*
 * Endlessly fills the label with random characters, prepending one per frame and starting new
 * lines at random lengths, and trims the oldest text off the end once it grows long.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UILabel))]
public class UILabelGibberish : MonoBehaviour {

	UILabel mLabel;

	public string validCharacters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ          12345678901234567890          !@#$%^&*()_{}|L:<>?";


	// Use this for initialization
	void Start () {
	
		mLabel = GetComponent<UILabel>();
		
		StartCoroutine(BeAwesome());
	}
	
	IEnumerator BeAwesome()
	{
		
		while(true)
		{
			for(int lines = 0; lines < Random.Range(5,25); lines++)
			{
				for(int chars = 0; chars < Random.Range(20, 80); chars++)
				{
					mLabel.text = GetRandomCharacter() + mLabel.text;
					yield return null;
				}
				mLabel.text = ("\n" + mLabel.text);

				// Once the last line break is past index 200, cutting at the last break twice
				// drops the final two lines, which hold the oldest text.
				if(mLabel.text.LastIndexOf("\n") > 200)
				{
					mLabel.text = mLabel.text.Substring(0, mLabel.text.LastIndexOf("\n"));
					mLabel.text = mLabel.text.Substring(0, mLabel.text.LastIndexOf("\n"));
				}
			}

			mLabel.text += ("\n\n");

		}
	}
	
	string GetRandomCharacter()
	{
		// The integer Random.Range excludes its maximum, so every index it returns is valid.
		return validCharacters.Substring(Random.Range(0, validCharacters.Length), 1);
	}
}
