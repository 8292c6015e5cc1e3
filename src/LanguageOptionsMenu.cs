/*
 * Each time the menu is enabled, it rebuilds its language buttons. It clones a template for every
 * language except empty entries and English, stacks the clones downward, labels each with its
 * localized name and loads its flag image.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageOptionsMenu : MonoBehaviour 
{

	public GameObject template;
	
	List<GameObject> buttons;

	void Awake() {
		buttons = new List<GameObject>();
	}

	void OnEnable() {

		GetComponent<UIScrollView>().ResetPosition();

		foreach(GameObject go in buttons)
			Destroy(go);

		buttons.Clear();

		// Clones copy the template's active state, so the template is shown while cloning and
		// hidden again afterwards.
		template.SetActive(true);

		int index = 0;

		foreach(string lang in LanguageAssets.allLanguages)
		{
			if(lang.Length < 1)
				continue;

			if(lang == "English")
				continue;

			GameObject newbie = (GameObject)GameObject.Instantiate(template);
			newbie.name = lang;
			newbie.GetComponent<LanguageButton>().language = lang;
			newbie.transform.SetParent(template.transform.parent, false);
			// Each clone sits below the template; for example, the third kept language is 170
			// units lower.
			newbie.transform.localPosition -= index * Vector3.up * 85f;

			index ++;

			newbie.GetComponentInChildren<UILabel>().text = LanguageAssets.GetText("languageLocal", lang);

			UITexture flag = newbie.GetComponentInChildren<UITexture>();

			string path = Application.temporaryCachePath + "/flags/" + lang + ".png";

			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				WWW www = new WWW("file:///" + path);
				// Busy-waits until the file read completes, which blocks the frame.
				while(!www.isDone) {}
				flag.mainTexture = www.texture;
			}
			else
			{
				// If the file is missing, this 8-pixel-wide texture stays in place, and the width
				// check below detects it.
				Texture2D bmp = new Texture2D(8,8);
				if(System.IO.File.Exists(path))
					bmp.LoadImage(System.IO.File.ReadAllBytes(path));

				flag.mainTexture = bmp;
			}
			
			// no flag found, must still download, use placeholder for now
			if(flag.mainTexture.width == 8)
				flag.mainTexture = Resources.Load("flags/" + lang) as Texture2D;


			buttons.Add(newbie);

		}

		template.SetActive(false);

		LanguageButton.UpdateButtons();

		GetComponent<UIScrollView>().ResetPosition();

	}

}
