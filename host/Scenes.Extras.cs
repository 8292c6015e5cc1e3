/*
 * Builds the extras menu, the unlock popup, the language menu, the purchase menu and the store's
 * alerts. ExtrasUi keeps its Unlockables in static fields, because ExploreUi reads scalarUnlock
 * and rocketUnlock and the popup receives all five. StoreUi finds the extras object by the path
 * "ExtrasPanel/Extras" and adds a button to main.ExploreModeUI. ExtrasUi and ExploreUi must
 * therefore both run before StoreUi, and ExtrasUi before ExploreUi. Alert builds hidden windows
 * whose OK button, when there is one, sends its message to the store handler.
 */
using UnityEngine;

/// <summary>
/// The extras menu with the stats, the unlockables and the video gallery; the unlock popup; the
/// language menu; the purchase menu with the store's alerts.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Stay null until ExtrasUi runs, and are read by ExploreUi and the popup.
	/// </summary>
	static Unlockable scalarUnlock, solarUnlock, astroUnlock, cosmoUnlock, rocketUnlock;

	/// <summary>
	/// Each row sits at x 150 and is labelled from the name, so "ScalarUnlock" shows "SCALAR". It
	/// has a lock sprite, a progress slider and an empty count label.
	/// </summary>
	static Unlockable Unlock(string name, GameObject parent, float y, Unlockable.UnlockType type, int max)
	{
		GameObject row = Build.Make(name, parent, 150, y);
		Build.Label(name + "Name", row, name.Replace("Unlock", string.Empty).ToUpper(), -150, 0);
		Unlockable unlock = row.AddComponent<Unlockable>();
		unlock.mUnlockType = type;
		unlock.maxCount = max;
		unlock.LockSymbol = Build.Make(name + "Lock", row, -250, 0).AddComponent<UISprite>().gameObject;
		unlock.progressBar = Build.Make(name + "Bar", row, 0, 0).AddComponent<UISlider>();
		unlock.progessCountLabel = Build.Label(name + "Count", row, string.Empty, 150, 0);
		return unlock;
	}

	static void ExtrasUi()
	{
		// ToggleExtrasMenu slides the menu between 0 and -1200 and finds it open at zero, so its panel
		// holds it in front of the main menu.
		GameObject extras = Window(Build.Make("Extras", Build.Make("ExtrasPanel", ui, 0, 0, -30), 0, -1200));
		// ExtrasMenu receives the six value labels filled below.
		ExtrasMenu menu = extras.AddComponent<ExtrasMenu>();
		GameObject title = Build.Make("ExtrasTitle", extras, 0, 340);
		title.AddComponent<UILabel>().text = "EXTRAS";
		// The collider makes the title tappable; it carries UnlockAll with the "unlock" clip.
		title.AddComponent<BoxCollider>().size = new Vector3(200, 60, 0);
		title.AddComponent<UnlockAll>().clip = Sound("unlock");
		// Each stat name labels its row, and the value label is named exactly after the stat while
		// the caption adds "Name". Rows run from y 250 down in steps of 50, reaching 0 at i = 5.
		string[] stats = { "ObjectsViewed", "PicturesTaken", "TotalQA", "UniqueQA", "TotalGuesses", "CorrectGuesses" };
		UILabel[] values = new UILabel[6];
		for (int i = 0; i < 6; i++)
		{
			Build.Label(stats[i] + "Name", extras, stats[i], -420, 250 - 50 * i);
			values[i] = Build.Label(stats[i], extras, string.Empty, -250, 250 - 50 * i);
		}
		menu.ObjectsViewed = values[0];
		menu.PicturesTaken = values[1];
		menu.TotalQA = values[2];
		menu.UniqueQA = values[3];
		menu.TotalGuesses = values[4];
		menu.CorrectGuesses = values[5];
		// Three unlocks count viewed objects (3, 6, 9) and two count correct guesses (2, 4). Their
		// rows run from y 250 down to 50.
		scalarUnlock = Unlock("ScalarUnlock", extras, 250, Unlockable.UnlockType.ViewObjects, 3);
		cosmoUnlock = Unlock("CosmoUnlock", extras, 200, Unlockable.UnlockType.ViewObjects, 6);
		rocketUnlock = Unlock("RocketUnlock", extras, 150, Unlockable.UnlockType.ViewObjects, 9);
		solarUnlock = Unlock("SolarUnlock", extras, 100, Unlockable.UnlockType.CorrectGuesses, 2);
		astroUnlock = Unlock("AstroUnlock", extras, 50, Unlockable.UnlockType.CorrectGuesses, 4);
		// Only the scale and solar system unlocks go to main; the others reach the popup and, for
		// the rocket, ExploreUi.
		main.ScalarUnlockable = scalarUnlock;
		main.SolarSystemUnlockable = solarUnlock;
		// The close button sends ToggleExtrasMenu to the extras object itself.
		Build.Button("ExtrasClose", extras, 440, 340, extras, "ToggleExtrasMenu", "X", 80, 80);

		// The video gallery; two of its films are locked.
		string[] films = { "SolarSystem", "Moon", "Earth" };
		// The three film buttons sit at x -300, 0 and 300.
		for (int i = 0; i < 3; i++)
		{
			GameObject film = Build.Button(films[i] + "Film", extras, -300 + 300 * i, -250, null, null, films[i].ToUpper(), 200, 80);
			film.AddComponent<VideoGalleryButton>().videoPath = "Videos/" + films[i] + ".m4v";
			// The first film is left open; the others get a LOCKED button covering them.
			if (i == 0) continue;
			GameObject locked = Build.Button(films[i] + "FilmLock", film, 0, 0, null, null, "LOCKED", 200, 80);
			LockObject lockObject = locked.AddComponent<LockObject>();
			// The key is the lower-case film name plus "video", so "moonvideo" and "earthvideo".
			lockObject.key = films[i].ToLower() + "video";
			// Only the Earth film's lock hides itself when tapped, and it carries UnlockVideo with
			// the same key.
			if (i == 2) Hides(locked, locked).AddComponent<UnlockVideo>().lockKey = lockObject.key;
		}

		// The popup starts at y -1200, the same offset the extras menu starts at.
		UnlockPopup popup = Window(Build.Make("UnlockPopup", ui, 0, -1200, -350)).AddComponent<UnlockPopup>();
		popup.icon = Build.Make("UnlockIcon", popup.gameObject, 0, 100).AddComponent<UITexture>();
		popup.iconLabel = Build.Label("UnlockName", popup.gameObject, string.Empty, 0, -20);
		popup.descLabel = Build.Label("UnlockText", popup.gameObject, string.Empty, 0, -80);
		Build.Button("UnlockDismiss", popup.gameObject, 0, -180, popup.gameObject, "Dismiss", "OK");
		// One blank texture fills all six picture fields, including Unlock_VR_Mode.
		Texture2D picture = Resources.Load<Texture2D>("Textures/blank");
		popup.Unlock_Scalar = scalarUnlock;
		popup.Unlock_Solar = solarUnlock;
		popup.Unlock_Astro = astroUnlock;
		popup.Unlock_Cosmo = cosmoUnlock;
		popup.Unlock_Rocket = rocketUnlock;
		popup.Unlock_Scalar_Texture = popup.Unlock_Solar_Texture = popup.Unlock_Astro_Texture = picture;
		popup.Unlock_Cosmo_Texture = popup.Unlock_Rocket_Texture = popup.Unlock_VR_Mode = picture;
	}

	static void StoreUi()
	{
		// If ExtrasUi has not run, this path finds nothing and the lookup fails.
		Build.Button("ExtrasButton", mainMenu, 100, 100, ui.transform.Find("ExtrasPanel/Extras").gameObject, "ToggleExtrasMenu", "EXTRA");

		GameObject languages = Hidden(Window(Build.Make("LanguageMenu", ui, 0, 0, -60)));
		languages.AddComponent<UIScrollView>();
		LanguageOptionsMenu options = languages.AddComponent<LanguageOptionsMenu>();
		LanguageButton english = Build.Button("English", languages, -200, 200, null, null, "English", 300, 70).AddComponent<LanguageButton>();
		english.selectedMark = Build.Make("EnglishSelected", english.gameObject, -170, 0).AddComponent<UISprite>().gameObject;
		// The template row is hidden and handed to LanguageOptionsMenu, so any rows made from it
		// include the Selected mark and the Flag texture.
		GameObject template = Hidden(Build.Button("LanguageTemplate", languages, 200, 200, null, null, string.Empty, 300, 70));
		template.AddComponent<LanguageButton>().selectedMark = Build.Make("Selected", template, -170, 0).AddComponent<UISprite>().gameObject;
		Build.Make("Flag", template, 120, 0).AddComponent<UITexture>();
		options.template = template;
		// The backdrop sits behind the menu at z 30, hidden. The EnableOtherOnEnable child of the
		// menu is given it as its target.
		GameObject backdrop = Hidden(Build.Make("LanguageBackdrop", ui, 0, 0, 30));
		backdrop.AddComponent<UISprite>();
		Build.Make("LanguageOpen", languages).AddComponent<EnableOtherOnEnable>().targetToEnable = backdrop;
		Closer("LanguageClose", languages, 0, -300);
		// This button shows the language menu, and LanguageClose hides it again.
		Shows(Build.Button("LanguagesButton", mainMenu, 300, 100, null, null, "LANGUAGE"), languages);

		// The purchase menu; its buttons go through the store's handler.
		GameObject purchase = Build.Make("PurchaseControl", null);
		// The store button, the buy, restore and cancel buttons and the explore mode's button all
		// send their messages to this one control.
		FullModePurchaseMenu buy = purchase.AddComponent<FullModePurchaseMenu>();
		buy.mMenu = Hidden(Window(Build.Make("PurchaseMenu", ui, 0, 0, -200)));
		Build.Label("PurchaseLabel", buy.mMenu, "Unlock the full app", 0, 150);
		Build.Button("BuyButton", buy.mMenu, -200, 0, purchase, "ButtonBuy", "BUY");
		Build.Button("RestoreButton", buy.mMenu, 0, 0, purchase, "ButtonRestore", "RESTORE");
		Build.Button("CancelButton", buy.mMenu, 200, 0, purchase, "ButtonCancel", "CANCEL");
		Build.Button("StoreButton", mainMenu, -300, -50, purchase, "OpenPurchaseMenu", "FULL APP");
		// In the tracking demo, explore mode offers the full app too.
		Build.Button("FullModeButton", main.ExploreModeUI, 420, -150, purchase, "OpenPurchaseMenu", "FULL APP").AddComponent<UnlockFullModeButton>();

		// The handler's object is the target of every alert's OK button.
		IAPHandler store = Build.Make("IAPHandler", null).AddComponent<IAPHandler>();
		GameObject s = store.gameObject;
		// The 4000 by 4000 collider lets the busy window catch touches over the whole screen.
		store.mLocalMenu = Window(Build.Make("StoreBusy", ui, 0, 0, -250));
		store.mLocalMenu.AddComponent<BoxCollider>().size = new Vector3(4000, 4000, 0);
		// These two alerts get no OK button, since no message is given.
		store.alertProcessing = Alert("Processing", "Processing...", null, null);
		store.alertCheckingPurchase = Alert("CheckingPurchase", "Checking your purchases...", null, null);
		store.alertCannotPurchase = Alert("CannotPurchase", "Can't reach the store. Check your connection.", s, "ButtonOtherBad");
		store.alertPurchaseFail = Alert("PurchaseFailed", "The purchase failed.", s, "ButtonPurchaseBad");
		store.alertPurchaseCancelled = Alert("PurchaseCancelled", "The purchase was cancelled.", s, "ButtonPurchaseBad");
		store.alertPurchaseSuccessful = Alert("PurchaseDone", "Thank you! Everything is unlocked.", s, "ButtonPurchaseGood");
		store.alertPurchaseRestored = Alert("PurchaseRestored", "Your purchase is restored.", s, "ButtonRestoreGood");
		store.alertRestoreFailed = Alert("RestoreFailed", "Restoring failed.", s, "ButtonRestoreBad");
		store.alertPurchaseNotFound = Alert("PurchaseNotFound", "No purchase was found.", s, "ButtonRestoreBad");
		store.alertStoreListFail = Alert("StoreListFailed", "The store's list could not be read.", s, "ButtonOtherBad");
	}

	/// <summary>
	/// Every alert is a hidden window at z -300 under ui. The OK button is added only when a
	/// message name is given, and it sends that message to the store object.
	/// </summary>
	static GameObject Alert(string name, string text, GameObject store, string button)
	{
		GameObject alert = Hidden(Window(Build.Make(name, ui, 0, 0, -300)));
		Build.Label(name + "Label", alert, text, 0, 40);
		if (button != null) Build.Button(name + "Ok", alert, 0, -60, store, button, "OK");
		return alert;
	}
}
