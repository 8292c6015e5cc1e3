/*
 * Sets a UI texture from a key according to the current language, sharing one static cache of
 * loaded textures across all instances. Each enabled instance registers in a static list so that
 * RefreshAllTextures can clear the cache and force each one to reload. LateUpdate calls
 * UpdateTexture every frame, and it only reloads when the language changed, the key is not cached,
 * or a reload is forced.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UITexture))]
public class LanguageTexture : MonoBehaviour
{
    private UITexture mTexture;
    public string textureKey;
    /// <summary>
    /// Cache shared by every instance and only valid for dictionaryLanguage. It is cleared whenever
    /// the current language differs.
    /// </summary>
    static Dictionary<string, Texture2D> texDictionary;
    static string dictionaryLanguage = string.Empty;
    private string lastLanguage = string.Empty;
    /// <summary>
    /// Instances currently enabled, kept in sync by OnEnable and OnDisable.
    /// </summary>
    static List<LanguageTexture> activeitems;


    /// <summary>
    /// Reloads all active textures.
    /// </summary>
    public static void RefreshAllTextures()
    {
        if (texDictionary != null){
            // Clearing first makes every forced reload below go to disk or Resources rather than
            // reuse an old texture.
            texDictionary.Clear();
        }
        if (activeitems != null) {
            foreach(var a in activeitems) {
                if (a != null) {
                    a.UpdateTexture(true);
                }
            }
        }
        Resources.UnloadUnusedAssets ();
        System.GC.Collect ();
    }
    void Awake()
    {
        mTexture = GetComponent<UITexture>();
    }

    void OnEnable()
    {
        if (activeitems == null) {
            activeitems = new List<LanguageTexture>();
        }
        activeitems.Add (this);

        UpdateTexture(false);
    }

    void OnDisable()
    {
        if(activeitems != null)
            activeitems.Remove(this);
    }

    public void UpdateTexture(bool forced = false)
    {
        if (texDictionary == null)
            texDictionary = new Dictionary<string, Texture2D>();

        // bail if we're already in the current language
        if (LanguageAssets.currentLanguage != lastLanguage || !texDictionary.ContainsKey(textureKey) || forced)
        {
            // The cache belongs to one language, so the first instance to see a new language
            // empties it for all the others.
            if (dictionaryLanguage != LanguageAssets.currentLanguage)
            {
                dictionaryLanguage = LanguageAssets.currentLanguage;
                texDictionary.Clear();
            }
            if (texDictionary.ContainsKey(textureKey))
            {
              
                mTexture.mainTexture = texDictionary[textureKey];
                Debug.Log("Reusing: " + textureKey);
            }
            else
            {
                Debug.Log("Loading: " + textureKey);
                Texture2D tex = null;

                try
                {
                    string loc = LanguageAssetsDownloader.GetLocalTexturePath(textureKey);
                    if(Application.platform == RuntimePlatform.Android){
                        // On Android the path is read through a file URL, waited for here; elsewhere
                        // the file must exist before its bytes are read.
                        WWW www = new WWW("file:///"+loc);
                        // Busy-waits on the main thread until the file read completes.
                        while(!www.isDone) {}
                        tex = www.texture;
                    }else if(System.IO.File.Exists(loc)){
                        tex = new Texture2D(8,8);
                        tex.LoadImage(System.IO.File.ReadAllBytes(loc));
                    }
                }catch(System.Exception e){
                    Debug.Log("couldn't load image from cache"+e);
                }
                // A width of 8 is taken as the 8x8 size the texture was created with, so a cached
                // file that did not load falls through to the bundled Resources copy.
                if(tex == null || tex.width == 8)
                    tex = Resources.Load<Texture2D>("images/" + LanguageAssets.currentLanguage + "/" + textureKey);


                // The last fallback is the English image under the same key.
                if (tex ==  null){
                    tex = Resources.Load<Texture2D>("images/English/" + textureKey);
                }

                // If every source fails, nothing is cached, so the next LateUpdate tries the whole
                // load again.
                if (tex != null)
                {
                    mTexture.mainTexture = tex;

                    texDictionary.Add(textureKey, tex);
                }
            }
            lastLanguage = LanguageAssets.currentLanguage;
        }
    }
    void LateUpdate()
    {
        UpdateTexture();
    }
}
