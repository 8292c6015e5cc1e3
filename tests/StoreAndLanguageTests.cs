/*
 * Tests the store flows and the language menu through the command host. GoogleIAB has no purchase
 * recorded unless a test records one, so buying fails and restoring finds nothing. With the
 * network off, both buttons give the cannot-purchase alert, and every alert closes on its OK.
 * Switching language changes labels, toggles, flags, the title and the chart pictures, which are
 * taken from the temporary cache, else from the bundled resources, else from English.
 */
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class StoreAndLanguageTests
{
	/// <summary>
	/// The full-mode product id, also used in the PlayerPrefs key "UNLOCK_" plus this id.
	/// </summary>
	const string Full = IAPHandler.FULL_MODE_UNLOCK;

	[Fact]
	public void BuyAndRestoreShowTheStoresUnpaidAnswersOnlineAndOfflineAndEachAlertCloses()
	{
		Play play = new Play();
		// The start: processing, then checking purchases, then done.
		Assert.Contains("screens: MainMenu, Processing\n", play.Do("wait 0.3", "screen"));
		Assert.Contains("screens: MainMenu, CheckingPurchase\n", play.Do("wait 0.6", "screen"));
		Assert.Contains("screens: MainMenu\n", play.Do("wait 0.6", "screen"));

		// With no wait after the tap, the busy blocker and the processing screen show at once, and
		// StoreBusy is the only tap target.
		string buy = play.Do("tap StoreButton", "tap BuyButton", "screen");
		Assert.Contains("screens: MainMenu, PurchaseMenu, StoreBusy, Processing\n", buy);
		Assert.Contains("tap: StoreBusy\n", buy);
		// 0.6 seconds lets the store's answer arrive.
		string failed = play.Do("wait 0.6", "screen");
		Assert.Contains("label: The purchase failed.", failed);
		Assert.Contains("tap: StoreBusy, PurchaseFailedOk\n", failed);
		Assert.Contains("screens: MainMenu, PurchaseMenu\n", play.Do("tap PurchaseFailedOk", "screen"));

		Assert.Contains("label: Checking your purchases...", play.Do("tap RestoreButton", "screen"));
		Assert.Contains("label: No purchase was found.", play.Do("wait 0.6", "screen"));
		Assert.Contains("screens: MainMenu, PurchaseMenu\n", play.Do("tap PurchaseNotFoundOk", "screen"));

		foreach (string button in new[] { "BuyButton", "RestoreButton" })
		{
			// Each pass turns the network off and back on, so the next button starts online.
			string offline = play.Do("network off", "tap " + button, "wait 1", "screen");
			Assert.Contains("screens: MainMenu, PurchaseMenu, StoreBusy, CannotPurchase\n", offline);
			Assert.Contains("label: Can't reach the store. Check your connection.", offline);
			Assert.Contains("screens: MainMenu, PurchaseMenu\n", play.Do("tap CannotPurchaseOk", "network on", "screen"));
		}
		// None of the flows unlocked full mode, either in memory or in PlayerPrefs.
		Assert.False(IAPHandler.isFullModeUnlocked);
		Assert.Equal(0, PlayerPrefs.GetInt("UNLOCK_" + Full));

		// Explore mode offers the full app only in the tracking demo, while a piece is tracked.
		play.Do("tap CancelButton");
		// Outside the demo, the button shows neither during the explore sequence nor after it.
		Assert.DoesNotContain("FullModeButton", play.Do(Play.Explore) + play.Do("screen"));
		MainController.isTrackingDemo = true;
		// A short wait lets explore mode react to the demo flag while the map is still tracked.
		Assert.Contains("PurchaseMenu", play.Do("wait 0.1", "tap FullModeButton", "screen"));
		Assert.DoesNotContain("FullModeButton", play.Do("tap CancelButton", "track Map_Full lost", "wait 0.1", "screen"));
		// No engine error was logged through any of the flows.
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void OnlyARecordedPurchaseUnlocksAtTheStartCheckAndOnRestoreAndUnknownProductsAreRefused()
	{
		Play play = new Play();
		// The purchase is recorded before Started runs the start check, which then unlocks full
		// mode; VR mode stays locked because only the full-mode id was bought.
		GoogleIAB.RecordPurchase(Full);
		play.Started();
		Assert.True(IAPHandler.isFullModeUnlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("UNLOCK_" + Full));
		Assert.False(IAPHandler.isVRModeUnlocked);

		string restored = play.Do("tap StoreButton", "tap RestoreButton", "wait 1", "screen");
		Assert.Contains("screens: MainMenu, PurchaseMenu, StoreBusy, PurchaseRestored\n", restored);
		Assert.Contains("label: Your purchase is restored.", restored);
		// A restore that succeeded closes the purchase menu with its alert.
		Assert.Contains("screens: MainMenu\n", play.Do("tap PurchaseRestoredOk", "screen"));

		StringWriter log = new StringWriter();
		UnityEngine.Debug.output = log;
		// An id the handler does not know is refused with a log line, and no store screen opens.
		IAPHandler.MakePurchase("com.example.other");
		Assert.Contains("screens: MainMenu\n", play.Do("wait 1", "screen"));
		Assert.Contains("BADID: com.example.other", log.ToString());
	}

	[Fact]
	public void TheLanguageMenuSwitchesTextsTogglesAndPicturesAndEnglishGoesBack()
	{
		Play play = new Play().Started();
		string menu = play.Do("tap LanguagesButton", "screen");
		Assert.Contains("screens: MainMenu, LanguageMenu\n", menu);
		Assert.Contains("label: Español\n", menu);
		Assert.Contains("label: Français\n", menu);
		// The English, Spanish and French toggles are tap targets, with the close button between
		// English and Spanish.
		Assert.Matches("tap: .*English, LanguageClose, .*Spanish, French\n", menu);
		Assert.Equal("Spanish", Flag("Spanish").name);
		Assert.Equal("French", Flag("French").name);

		string spanish = play.Do("tap Spanish", "wait 0.5", "screen");
		Assert.DoesNotContain("label: English edition", spanish);
		// Each toggle marks its selection through its own Selected child.
		Assert.True(Play.Get("Spanish").transform.Find("Selected").gameObject.activeSelf);
		Assert.False(Play.Get("French").transform.Find("Selected").gameObject.activeSelf);
		Assert.Contains("EnglishSelected: hidden", play.Do("look EnglishSelected"));
		Assert.Same(Resources.Load<Texture2D>("images/Spanish/title"), Play.Get<UITexture>("Title").mainTexture);
		Assert.Equal("SpanishTL", Play.Get<Renderer>("ChartPlane0").sharedMaterial.mainTexture.name);
		// Only the first pixel is compared to tell the chart pictures apart.
		Assert.Equal(Resources.Load<Texture2D>("Chart/Spanish").GetPixels()[0], Chart());

		string quiz = play.Do("tap LanguageClose", "tap QuizButton", "wait 1", "screen");
		Assert.Contains("label: Toca la respuesta correcta en el mapa", quiz);

		string english = play.Do("tap QuizBack", "wait 1", "tap LanguagesButton", "tap English", "wait 0.5", "screen");
		Assert.Contains("label: English edition", english);
		Assert.Contains("EnglishSelected: shown", play.Do("look EnglishSelected"));
		Assert.Same(Resources.Load<Texture2D>("images/English/title"), Play.Get<UITexture>("Title").mainTexture);
		// With English back, the chart's first pixel is white again.
		Assert.Equal(Color.white, Chart());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TextsAndPicturesComeFromTheCacheElseTheBundledFileElseEnglishAndReloadOnRefresh()
	{
		// The run is set up as an Android device, and the French flag is read from a file copied
		// into the temporary cache.
		Play play = new Play(o => o.android = true).Started();
		string cache = Application.temporaryCachePath;
		Copy("flags/English.png", cache + "/flags/French.png");
		play.Do("tap LanguagesButton", "tap French", "wait 0.5");
		// The French flag now shows the copied English image's first-pixel colour.
		Assert.Equal(new Color(200 / 255f, 30 / 255f, 40 / 255f, 1), ((Texture2D)Flag("French")).GetPixels()[0]);
		play.Do("tap LanguageClose", "tap QuizButton", "wait 1");
		// An empty cell shows English; a filled one the language's own words.
		Assert.Equal("Touche la bonne réponse sur la carte", Play.Get<UILabel>("Feedback").text);
		string question = Play.Get<UILabel>("Question").text;
		// The question must match one of the English question texts.
		Assert.Contains(question, Enumerable.Range(0, 80).Select(i => LanguageAssets.GetText("question_" + i, "English")));
		// No French picture is bundled: English ones show.
		Assert.Same(Resources.Load<Texture2D>("images/English/title"), Play.Get<UITexture>("Title").mainTexture);
		Assert.Equal("EnglishTL", Play.Get<Renderer>("ChartPlane0").sharedMaterial.mainTexture.name);
		Assert.Equal(Color.white, Chart());

		// Files downloaded into the cache show after the refresh calls; the rest stays.
		Copy("flags/Spanish.png", cache + "/French/title.png");
		Copy("flags/Spanish.png", cache + "/French/TL.png");
		Copy("Chart/Spanish.png", cache + "/French/chart.png");
		LanguageTexture.RefreshAllTextures();
		ChartImageSwapper.RefreshChartImage();
		play.Do("tap QuizBack", "wait 1");
		// Height 40 comes from the cached copies of the Spanish flag, which now replace the title
		// and the left chart plane.
		Assert.Equal(40, Play.Get<UITexture>("Title").mainTexture.height);
		Assert.Equal(40, Play.Get<Renderer>("ChartPlane0").sharedMaterial.mainTexture.height);
		// No cached TR file exists, so the right plane keeps its English picture.
		Assert.Equal("EnglishTR", Play.Get<Renderer>("ChartPlane1").sharedMaterial.mainTexture.name);
		Assert.Equal(Resources.Load<Texture2D>("Chart/Spanish").GetPixels()[0], Chart());
	}

	/// <summary>
	/// Reads the flag from the UITexture under the language's toggle.
	/// </summary>
	static Texture Flag(string language) { return Play.Get(language).GetComponentInChildren<UITexture>().mainTexture; }

	// The chart picture the map's chart shows.
	static Color Chart() { return ((Texture2D)Play.Get<Renderer>("ChartFull").sharedMaterial.mainTexture).GetPixels()[0]; }

	/// <summary>
	/// Copies a file from the bundled resources folder to a path such as the cache.
	/// </summary>
	static void Copy(string bundled, string to)
	{
		// The target folder is created first, because File.Copy does not create folders.
		Directory.CreateDirectory(Path.GetDirectoryName(to));
		File.Copy(Path.Combine(Resources.folder, bundled), to);
	}
}
