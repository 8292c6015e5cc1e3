/*
 * Reloads the localized chart images whenever the current language changes. The four corner images
 * go into the TL, TR, BL and BR materials. The main image is copied into the shared mainTexture.
 * Each image comes first from a downloaded local file, read through WWW on Android and File
 * elsewhere. Failing that it falls back to a Resources asset for the language, then to the English
 * one. lastLanguage also acts as a cancel check: after each wait, a load whose language is no
 * longer current stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ChartImageSwapper : MonoBehaviour 
{
	public Material TL, TR, BL, BR;

	/// <summary>
	/// Created once in Awake at 1024x783. Later loads overwrite its pixels in place, so
	/// ChartImageMain and anything else holding the reference see the new image.
	/// </summary>
	public static Texture2D mainTexture;
	public Texture2D mainTexRef;
	
	void Awake()
	{
		mainTexture = new Texture2D(1024, 783);
		mainTexRef = mainTexture;
	}

	static string lastLanguage = string.Empty;

	public static void RefreshChartImage()
	{
		// Clearing lastLanguage makes the next Update see a mismatch and reload, even if the
		// language is unchanged.
		lastLanguage = string.Empty;
	}

	void Update()
	{
		if ( LanguageAssets.currentLanguage != lastLanguage )
		{
			lastLanguage = LanguageAssets.currentLanguage;
			StartCoroutine( LoadChartImage(lastLanguage) );
		}
	}
	
	IEnumerator LoadChartImage(string language)
	{
		if ( language != lastLanguage )
			yield break;
		
		string[] files = new string[] {
			"TL","TR","BL","BR"
		};
		
		Material[] mats = new Material[] {
			TL,TR,BL,BR
		};
		
		for ( int x = 0; x < 4; x++ )
		{			
			string path = LanguageAssetsDownloader.GetLocalTexturePath(files[x]);
			if ( Application.platform == RuntimePlatform.Android )
			{
				WWW www = new WWW("file:///"+path);
				yield return www;
				if ( language != lastLanguage )
					yield break;
				mats[x].mainTexture = www.texture;
			}
			else
			{
				// An 8x8 placeholder; if the file is missing it stays 8 pixels wide, which the
				// check below treats as not loaded.
				var tex = new Texture2D(8,8);
				if ( File.Exists(path) )
				{
					tex.LoadImage( File.ReadAllBytes(path) );
				}
				mats[x].mainTexture = tex;
			}

			// Example: with language "English" and no local TL file, this loads "Chart/EnglishTL",
			// and if that is null loads "Chart/EnglishTL" again as the English fallback.
			if ( mats[x].mainTexture == null || mats[x].mainTexture.width == 8 )
			{
				ResourceRequest req = Resources.LoadAsync<Texture2D>("Chart/"+lastLanguage+files[x]);
				while(!req.isDone)
					yield return null;
				
				if ( language != lastLanguage )
					yield break;
				mats[x].mainTexture = req.asset as Texture2D;
				
				if ( mats[x].mainTexture == null )
				{
					req = Resources.LoadAsync<Texture2D>("Chart/English"+files[x]);
					while(!req.isDone)
						yield return null;
					
					if ( language != lastLanguage )
						yield break;
					mats[x].mainTexture = req.asset as Texture2D;
				}
			}
		}
		
		string chartpath = LanguageAssetsDownloader.GetLocalTexturePath("chart");
		Texture2D mainImage = null;
		if ( Application.platform == RuntimePlatform.Android )
		{
			WWW www = new WWW("file:///"+chartpath);
			yield return www;
			if ( language != lastLanguage )
				yield break;
			mainImage = www.texture;
		}
		else
		{
			mainImage = new Texture2D(8,8);
			if ( File.Exists(chartpath) )
				mainImage.LoadImage( File.ReadAllBytes(chartpath) );
		}
		
		if ( mainImage.width == 8 )
		{
			ResourceRequest req = Resources.LoadAsync<Texture2D>("Chart/"+language);
			while(!req.isDone)
				yield return null;
			if ( language != lastLanguage )
				yield break;
			mainImage = req.asset as Texture2D;
			
			if ( mainImage == null )
			{
				req = Resources.LoadAsync<Texture2D>("Chart/English");
				while(!req.isDone)
					yield return null;
				
				if ( language != lastLanguage )
					yield break;
				
				mainImage = req.asset as Texture2D;
			}
		}
		// SetPixels needs mainImage to have exactly 1024x783 pixels and be readable; Apply then
		// uploads the new pixels to the GPU.
		mainTexture.SetPixels(mainImage.GetPixels());
		mainTexture.Apply();
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
