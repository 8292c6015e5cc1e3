/*
 * Shows or hides a set of objects depending on whether the current language matches a chosen
 * language.
 */
using UnityEngine;

public class LanguageToggle : MonoBehaviour {

	public bool enableOnLanguage;
	public GameObject[] targets;
	public string language = "English";
	/// <summary>
	/// Starts empty, so the first LateUpdate always applies the state.
	/// </summary>
	private string lastLanguage = string.Empty;

	void LateUpdate () {
        if (lastLanguage != LanguageAssets.currentLanguage)
        {
            lastLanguage = LanguageAssets.currentLanguage;
            foreach (var a in targets)
            {
                // Targets are active when the match equals enableOnLanguage. With enableOnLanguage
                // false and language "English", they show for every language except English.
                a.SetActive(enableOnLanguage == (LanguageAssets.currentLanguage == language));
            }
        }
	
	}
}
