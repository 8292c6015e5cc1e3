using UnityEngine;

/// <summary>
/// Where the downloaded files of the current language lie: in a folder named after it under
/// Application.temporaryCachePath (flags lie in its flags folder). Nothing is downloaded here; the
/// scripts only read these paths, and fall back to the bundled files when nothing lies there.
/// </summary>
public class LanguageAssetsDownloader
{
	public static string GetLocalAudioPath(string name)
	{
		return LanguageFolder + "/" + name + ".wav";
	}

	public static string GetLocalTexturePath(string key)
	{
		return LanguageFolder + "/" + key + ".png";
	}

	static string LanguageFolder
	{
		get { return Application.temporaryCachePath + "/" + LanguageAssets.currentLanguage; }
	}
}
