using UnityEngine;

/// <summary>
/// A button of the language menu: a click makes its language the current one. The button of the
/// current language shows its selected mark.
/// </summary>
public class LanguageButton : MonoBehaviour
{
	public string language = "English";
	public GameObject selectedMark;

	void OnClick()
	{
		LanguageAssets.currentLanguage = language;
		UpdateButtons();
	}

	public static void UpdateButtons()
	{
		foreach (LanguageButton b in FindObjectsOfType(typeof(LanguageButton)))
		{
			if (b.selectedMark != null)
				b.selectedMark.SetActive(b.language == LanguageAssets.currentLanguage);
		}
	}
}
