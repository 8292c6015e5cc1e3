/*
 * Checks the texts a body's data gives for its asset name: its own name, its probe's name, the fun
 * fact and the statistics, first in English and then in Spanish, where cells the Spanish table
 * leaves empty fall back to English.
 */
using Xunit;

public class NodeDataTextTests
{
	/// <summary>
	/// A fresh Play resets the current language to English, so the Spanish switch in one test does
	/// not carry into the other.
	/// </summary>
	public NodeDataTextTests() { new Play(); }

	static NodeData Body(string name) { return new NodeData { assetName = name }; }

	[Fact]
	public void EnglishNameFunFactAndStatistics()
	{
		Assert.Equal("Earth", Body("Earth").GetName(false));
		// With true, Earth's data gives the space station's name instead of the planet's.
		Assert.Equal("International Space Station", Body("Earth").GetName(true));
		Assert.StartsWith("Earth is our home", Body("Earth").GetFunFact(false));
		string stats = Body("Earth").GetStatistics();
		Assert.Contains("Mass\n    5.9722 x 10²⁴ kg", stats);
		Assert.Contains("24 hours", stats);
	}

	[Fact]
	public void AnotherLanguageWithEmptyCellsFallingBackToEnglish()
	{
		LanguageAssets.currentLanguage = "Spanish";
		Assert.Equal("Tierra", Body("Earth").GetName(false));
		Assert.StartsWith("La Tierra es nuestro hogar", Body("Earth").GetFunFact(false));
		Assert.Contains("Masa\n", Body("Earth").GetStatistics());
		// Mars has no Spanish fun fact, and the probe no Spanish name.
		Assert.StartsWith("Mars is called the Red Planet", Body("Mars").GetFunFact(false));
		Assert.Equal("International Space Station", Body("Earth").GetName(true));
		Assert.Equal("Español", LanguageAssets.GetText("languageLocal", "Spanish"));
	}
}
