/*
 * Watches two progress counters, MainController's correct-answer count and the "ObjectsViewed"
 * player pref, and when either changes checks whether it now equals an unlockable's maxCount. On a
 * match it fills in the icon, title and description and slides the panel into view.
 * ShowVRModePopup fills the same panel through the static i that Awake sets. Dismiss slides the
 * panel away.
 */
using UnityEngine;

public class UnlockPopup : MonoBehaviour
{
    public UITexture icon;
    public UILabel iconLabel;
    public UILabel descLabel;

    public Unlockable Unlock_Scalar;
    public Unlockable Unlock_Solar;
    public Unlockable Unlock_Astro;
    public Unlockable Unlock_Cosmo;

    public Texture2D Unlock_Scalar_Texture;
    public Texture2D Unlock_Solar_Texture;
    public Texture2D Unlock_Astro_Texture;
    public Texture2D Unlock_Cosmo_Texture;

    //VR MODE
    public Texture2D Unlock_VR_Mode;

    public static UnlockPopup i;
    int knownAnswers;
    int knownUnlocks;
    public bool isShowing;
    public Unlockable Unlock_Rocket;
    public Texture2D Unlock_Rocket_Texture;

    void Awake()
    {
        i = this;
    }
	// Use this for initialization
	void Start () {
        // Seeding from saved values means only a later change triggers a check. If
        // MainController's count differs from the saved value on the first frame, that also counts
        // as a change.
        knownAnswers            = PlayerPrefs.GetInt("QNACorrect");
        knownUnlocks            = PlayerPrefs.GetInt("ObjectsViewed");
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (knownAnswers != MainController.instance.QNACorrect)
        {
            knownAnswers = MainController.instance.QNACorrect;
            CheckUnlockAnswers();
        }
        if (knownUnlocks != PlayerPrefs.GetInt("ObjectsViewed"))
        {
            knownUnlocks = PlayerPrefs.GetInt("ObjectsViewed");
            CheckUnlockViews();
        }
	}

    void CheckUnlockAnswers()
    {
        // Only an exact match fires, so a count that skips past maxCount shows nothing. Solar is
        // tested first, so if both share a maxCount the Astro popup never appears.
        if(knownAnswers == Unlock_Solar.maxCount)
        {
            icon.mainTexture = Unlock_Solar_Texture;
            iconLabel.text = LanguageAssets.GetText("solar_4");
            descLabel.text = LanguageAssets.GetText("solar_desc");
        }
        else if(knownAnswers == Unlock_Astro.maxCount)
        {
            icon.mainTexture = Unlock_Astro_Texture;
            iconLabel.text = LanguageAssets.GetText("astro_helmet");
            descLabel.text = LanguageAssets.GetText("astro_helmet_desc");
        }
        else
        {
            return;
        }

        // Keeps the aspect ratio at a fixed height of 150, so a 300×200 texture gets width
        // 150*300/200 = 225. Integer division drops any fraction.
        icon.width = 150 * icon.mainTexture.width / icon.mainTexture.height;
        icon.height = 150;
        Show();
    }

    void CheckUnlockViews()
    {
        // Uses the same exact-match rule as the answer check, tested in the order Scalar, Cosmo,
        // Rocket.
        if (knownUnlocks == Unlock_Scalar.maxCount)
        {
            icon.mainTexture = Unlock_Scalar_Texture;
            iconLabel.text = LanguageAssets.GetText("scaling");
            descLabel.text = LanguageAssets.GetText("extras_0_desc");
        }
        else if (knownUnlocks == Unlock_Cosmo.maxCount)
        {
            icon.mainTexture = Unlock_Cosmo_Texture;
            iconLabel.text = LanguageAssets.GetText("comso_helmet");
            descLabel.text = LanguageAssets.GetText("cosmo_helmet_desc");
        }
        else if (knownUnlocks == Unlock_Rocket.maxCount)
        {
            icon.mainTexture = Unlock_Rocket_Texture;
            iconLabel.text = "ROCKET SHIP";
            descLabel.text = "Tap the 'EXTRA' menu while in Explore mode to learn More";
        } else
        {
            return;
        }

        icon.width  = 150 * icon.mainTexture.width / icon.mainTexture.height;
        icon.height = 150;
        Show();
    }

    public static void ShowVRModePopup()
    {
        i.icon.mainTexture = i.Unlock_VR_Mode;
        i.iconLabel.text = "VR MODE";
        i.descLabel.text = "Visit Virtual Reality Mode from the main menu";
        i.Show();
    }

    void Show()
    {
        isShowing = true;

        iTween.Stop(gameObject);
        // Stopping first cancels a running show or dismiss tween so the two never fight. Local y 0
        // is the shown position.
        iTween.MoveTo(gameObject, iTween.Hash("position", transform.localPosition.WithY(0), "islocal", true));
    }

    public void Dismiss()
    {
        isShowing = false;
        iTween.Stop(gameObject);
        // Local y -1200 is the hidden position that Show moves away from.
        iTween.MoveTo(gameObject, iTween.Hash("position", transform.localPosition.WithY(-1200), "islocal", true));
    }
}
