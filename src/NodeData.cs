/*
 * Per-node data that looks up a body's localized names, fun facts, statistics, audio names and
 * video path by assetName in a shared static table. Most getters build the table lazily through
 * UpdateDictionary on first use, while GetStatistics rebuilds it on every call. Each entry is a
 * ten-slot string array. Its text slots hold keys that are passed through LanguageAssets.GetText,
 * except the statistics slot, which holds text assembled from LanguageAssets labels when the table
 * is built.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NodeData {
	/// <summary>
	/// Key into Definitions and definitionKeys. A name that is not in the table makes every getter
	/// throw KeyNotFoundException.
	/// </summary>
	public string assetName;
	public Symbol mSymbol;
	public Symbol mSymbolSecondary;
	/// <summary>
	/// ModelSwapButton enables swapping only when both of these prefabs are set.
	/// </summary>
	public GameObject mModelViewerPrefab;
	public GameObject mModelSecondaryViewerPrefab;
	public string mViewerPrefab;
	public string mSecondaryViewerPrefab;
	/// <summary>
	/// Filled by the static constructor with the same twelve names, in the same order, as the keys
	/// added in UpdateDictionary.
	/// </summary>
	public static List<string> definitionKeys;
	/// <summary>
	/// Slot layout per entry: 0 and 1 are the primary and secondary name keys, 2 is the primary
	/// fun-fact key, 3 is the built statistics text, 4 is the secondary fun-fact key, and 5 is the
	/// video path. Slots 6 and 7 are the primary and secondary name-audio names, and 8 and 9 are
	/// the primary and secondary fun-fact-audio names.
	/// </summary>
	public static Dictionary<string, string[]> Definitions;
	/// <summary>
	/// getSecondary picks slot 1 over slot 0, and the chosen key is resolved through
	/// LanguageAssets.GetText.
	/// </summary>
	public string GetName(bool getSecondary){
		// The first call among GetName, GetFunFact, the audio getters and videoPath builds the
		// table. Later calls reuse it, including the statistics labels read at that time.
		if (Definitions == null) {
			UpdateDictionary ();
		}
		return LanguageAssets.GetText(Definitions [assetName] [getSecondary ? 1 : 0]);
	}
	/// <summary>
	/// The primary fun fact comes from slot 2 and the secondary from slot 4, because slot 3 holds
	/// the statistics.
	/// </summary>
	public string GetFunFact(bool getSecondary){
		if (Definitions == null) {
			UpdateDictionary ();
		}
		return LanguageAssets.GetText(Definitions [assetName] [getSecondary ? 4 : 2]);
	}
	public string GetStatistics(){
		// Rebuilds the table on every call, so the statistic labels are fetched from
		// LanguageAssets again each time and match its current text.
		UpdateDictionary ();
		return Definitions [assetName] [3];
	}
	/// <summary>
	/// Audio names are returned lowercased and are not localized; for example, slot 6 Mercury-name
	/// becomes mercury-name.
	/// </summary>
	public string GetNameAudio(bool getSecondary){
		if (Definitions == null) {
			UpdateDictionary ();
		}
		return Definitions [assetName] [getSecondary ? 7 : 6].ToLower();
	}
	/// <summary>
	/// Slots 8 and 9 are lowercased the same way; for example, Mercury-ff becomes mercury-ff.
	/// </summary>
	public string GetFunFactAudio(bool getSecondary){
		if (Definitions == null) {
			UpdateDictionary ();
		}
		return Definitions [assetName] [getSecondary ? 9 : 8].ToLower();
	}
	/// <summary>
	/// Returns the slot 5 path as stored; for the Moon entry this is Videos/Moon.m4v.
	/// </summary>
	public string videoPath {
		get {
			if (Definitions == null) {
				UpdateDictionary ();
			}
			return Definitions [assetName] [5];
		}
	}
	/// <summary>
	/// Builds the whole table in a local dictionary and assigns it to Definitions only at the end,
	/// so readers never see a half-filled table. Add throws on a repeated key, so each name may
	/// appear only once.
	/// </summary>
	static void UpdateDictionary(){
		Dictionary<string, string[]> dictionary = new Dictionary<string, string[]>();
		// Sun's statistics stop at stat_5 and then add rows labelled sun_1 and sun_2, with sun_0
		// and none as values, in place of the planets' stat_6 to stat_14 rows.
		dictionary.Add("Sun", new string[]{"planet_0","probe_0", "planet_0_desc"
			, ""+LanguageAssets.GetText("stat_0")+"\n   1.989 x 10³⁰ kg\n"+LanguageAssets.GetText("stat_1")+"\n    1,391,000 km\n"
			+LanguageAssets.GetText("stat_2")+"\n    1.409 g/cm³\n"+LanguageAssets.GetText("stat_3")+"\n    274.0 m/s²\n"
			+LanguageAssets.GetText("stat_4")+"\n    "+LanguageAssets.GetText("sun_0")+"\n"+LanguageAssets.GetText("stat_5")+"\n    "+LanguageAssets.GetText("none")+"\n"
			+LanguageAssets.GetText("sun_1")+"\n    609.12 " + LanguageAssets.GetText("stat_8") + "\n"+LanguageAssets.GetText("sun_2")+"\n    5,504° C", "probe_0_desc"
			,"Videos/SolarSystem.m4v", "Sun-name", "SolarProbe-name", "Sun-ff", "SolarProbe-ff"});
		// Each planet entry follows one pattern: rows labelled stat_0 to stat_7 and stat_11 to
		// stat_14, each with its value on its own indented line, and stat_8, stat_9 and stat_10
		// appended as unit labels.
		dictionary.Add("Mercury", new string[]{"planet_1","probe_1", "planet_1_desc"
			, ""+LanguageAssets.GetText("stat_0")+"\n    3.3010 x 10²³ kg\n"+LanguageAssets.GetText("stat_1")+"\n    4,879 km\n"
			+LanguageAssets.GetText("stat_2")+"\n    5.427 g/cm³\n"+LanguageAssets.GetText("stat_3")+"\n    3.7 m/s²\n"
			+LanguageAssets.GetText("stat_4")+"\n    4,222.6 " + LanguageAssets.GetText("stat_8") + "\n"
			+LanguageAssets.GetText("stat_5")+"\n    5.7909 x 10⁷\n"+LanguageAssets.GetText("stat_6")+"\n    88.0 " + LanguageAssets.GetText("stat_9") + "\n"
			+LanguageAssets.GetText("stat_7")+"\n    7.0 " + LanguageAssets.GetText("stat_10") + "\n"+LanguageAssets.GetText("stat_11")+"\n    0.01 " + LanguageAssets.GetText("stat_10") + "\n"
			+LanguageAssets.GetText("stat_12")+"\n    167° C\n"+LanguageAssets.GetText("stat_13")+"\n    0\n"+LanguageAssets.GetText("stat_14")+"\n    "+LanguageAssets.GetText("stat_15")+""
			, "probe_1_desc"
			,"Videos/Mercury.m4v", "Mercury-name", "Mariner-name", "Mercury-ff", "Mariner-ff"});
		// The last row, stat_14, takes the stat_15 label as its value here, as it does for
		// Mercury, Earth, Pluto and the Moon.
		dictionary.Add("Venus", new string[]{"planet_2","probe_2", "planet_2_desc"
			, ""+LanguageAssets.GetText("stat_0")+"\n    4.8673 x 10²⁴ kg\n"+LanguageAssets.GetText("stat_1")+"\n    12,104 km\n"
			+LanguageAssets.GetText("stat_2")+"\n    5.243 g/cm³\n"+LanguageAssets.GetText("stat_3")+"\n    8.9 m/s²\n"
			+LanguageAssets.GetText("stat_4")+"\n    2,802 " + LanguageAssets.GetText("stat_8") + "\n"
			+LanguageAssets.GetText("stat_5")+"\n    1.0821 x 10⁸ km\n"+LanguageAssets.GetText("stat_6")+"\n    224.7 " + LanguageAssets.GetText("stat_9") + "\n"
			+LanguageAssets.GetText("stat_7")+"\n    3.4 " + LanguageAssets.GetText("stat_10") + "\n"+LanguageAssets.GetText("stat_11")+"\n    177.4 " + LanguageAssets.GetText("stat_10") + "\n"
			+LanguageAssets.GetText("stat_12")+"\n    462° C\n"+LanguageAssets.GetText("stat_13")+"\n    0\n"+LanguageAssets.GetText("stat_14")+"\n    "+LanguageAssets.GetText("stat_15")+"\n"
			, "probe_2_desc"
			,"Videos/Venus.m4v", "Venus-name", "Magellan-name", "Venus-ff", "Magellan-ff"});
		// Slots 6 to 9 follow the pattern body-name and body-ff, with a second object's name in
		// the secondary slots.
		dictionary.Add("Earth", new string[]{"planet_3","probe_3", "planet_3_desc"
			, ""+LanguageAssets.GetText("stat_0")+"\n    5.9722 x 10²⁴ kg\n"+LanguageAssets.GetText("stat_1")+"\n    12,756 km\n"
			+LanguageAssets.GetText("stat_2")+"\n    5.514 g/cm³\n"+LanguageAssets.GetText("stat_3")+"\n    9.8 m/s²\n"
			+LanguageAssets.GetText("stat_4")+"\n    24 " + LanguageAssets.GetText("stat_8")
			+ "\n"+LanguageAssets.GetText("stat_5")+"\n    1.4960 x 10⁸ km\n"+LanguageAssets.GetText("stat_6")+"\n    365.25 " + LanguageAssets.GetText("stat_9") + "\n"
			+LanguageAssets.GetText("stat_7")+"\n    0 " + LanguageAssets.GetText("stat_10") + "\n"+LanguageAssets.GetText("stat_11")+"\n    23.4 " + LanguageAssets.GetText("stat_10") + "\n"
			+LanguageAssets.GetText("stat_12")+"\n    15° C\n"+LanguageAssets.GetText("stat_13")+"\n    1\n"+LanguageAssets.GetText("stat_14")+"\n    "+LanguageAssets.GetText("stat_15")+""
			, "probe_3_desc"
			,"Videos/Earth.m4v", "Earth-name", "ISS-name", "Earth-ff", "ISS-ff"});
		dictionary.Add("Mars", new string[]{"planet_4","probe_4", "planet_4_desc"
			, ""+LanguageAssets.GetText("stat_0")+"\n    6.4169 x 10²³ kg\n"+LanguageAssets.GetText("stat_1")+"\n    6,792 km\n"
			+LanguageAssets.GetText("stat_2")+"\n    3.933 g/cm³\n"+LanguageAssets.GetText("stat_3")+"\n    3.7 m/s²\n"
			+LanguageAssets.GetText("stat_4")+"\n    24.7 " + LanguageAssets.GetText("stat_8") + "\n"
			+LanguageAssets.GetText("stat_5")+"\n    2.2794 x 10⁸ km\n"+LanguageAssets.GetText("stat_6")+"\n    687 " + LanguageAssets.GetText("stat_9") + "\n"
			+LanguageAssets.GetText("stat_7")+"\n    1.9 " + LanguageAssets.GetText("stat_10") + "\n"+LanguageAssets.GetText("stat_11")+"\n    25.2 " + LanguageAssets.GetText("stat_10") + "\n"
			+LanguageAssets.GetText("stat_12")+"\n    -65° C\n"+LanguageAssets.GetText("stat_13")+"\n    2\n"+LanguageAssets.GetText("stat_14")+"\n    "+LanguageAssets.GetText("stat_15")+"\n"
			, "probe_4_desc"
			,"Videos/Mars.m4v", "Mars-name", "Rover-name", "Mars-ff", "Rover-ff"});
		// Jupiter through Neptune use the stat_16 label as the stat_14 value instead of stat_15.
		dictionary.Add("Jupiter", new string[]{"planet_5","probe_5", "planet_5_desc"
			, ""+LanguageAssets.GetText("stat_0")+"\n    1.8981 x 10²⁷\n"+LanguageAssets.GetText("stat_1")+"\n    142,984 km\n"
			+LanguageAssets.GetText("stat_2")+"\n    1.326 g/cm³\n"+LanguageAssets.GetText("stat_3")+"\n    23.1 m/s²\n"
			+LanguageAssets.GetText("stat_4")+"\n    9.9 " + LanguageAssets.GetText("stat_8") + "\n"
			+LanguageAssets.GetText("stat_5")+"\n    7.7834 x 10⁸ km\n"+LanguageAssets.GetText("stat_6")+"\n    4,331 " + LanguageAssets.GetText("stat_9") + "\n"
			+LanguageAssets.GetText("stat_7")+"\n    1.3 " + LanguageAssets.GetText("stat_10") + "\n"+LanguageAssets.GetText("stat_11")+"\n    3.1 " + LanguageAssets.GetText("stat_10") + "\n"
			+LanguageAssets.GetText("stat_12")+"\n    -110° C\n"+LanguageAssets.GetText("stat_13")+"\n    67\n"+LanguageAssets.GetText("stat_14")+"\n    "+LanguageAssets.GetText("stat_16")+""
			, "probe_5_desc"
			,"Videos/Jupiter.m4v", "Jupiter-name", "Galileo-name", "Jupiter-ff", "Galileo-ff"});
		dictionary.Add("Saturn", new string[]{"planet_6","probe_6", "planet_6_desc"
			, ""+LanguageAssets.GetText("stat_0")+"\n    5.6832 x 10²⁶ kg\n"+LanguageAssets.GetText("stat_1")+"\n    120,536 km\n"
			+LanguageAssets.GetText("stat_2")+"\n    0.687 g/cm³\n"+LanguageAssets.GetText("stat_3")+"\n    9.0 m/s²\n"
			+LanguageAssets.GetText("stat_4")+"\n    10.7 " + LanguageAssets.GetText("stat_8") + "\n"
			+LanguageAssets.GetText("stat_5")+"\n    1.4267 x 10⁹ km\n"+LanguageAssets.GetText("stat_6")+"\n    10,747 " + LanguageAssets.GetText("stat_9") + "\n"
			+LanguageAssets.GetText("stat_7")+"\n    2.5 " + LanguageAssets.GetText("stat_10") + "\n"+LanguageAssets.GetText("stat_11")+"\n    26.7 " + LanguageAssets.GetText("stat_10") + "\n"
			+LanguageAssets.GetText("stat_12")+"\n    -140° C\n"+LanguageAssets.GetText("stat_13")+"\n    62\n"+LanguageAssets.GetText("stat_14")+"\n    "+LanguageAssets.GetText("stat_16")+"\n"
			, "probe_6_desc"
			,"Videos/Saturn.m4v", "Saturn-name", "Cassini-name", "Saturn-ff", "Cassini-ff"});
		dictionary.Add("Uranus", new string[]{"planet_7","probe_7", "planet_7_desc"
			, ""+LanguageAssets.GetText("stat_0")+"\n    8.6810 x 10²⁵\n"+LanguageAssets.GetText("stat_1")+"\n    51,118 km\n"
			+LanguageAssets.GetText("stat_2")+"\n    1.271 g/cm³\n"+LanguageAssets.GetText("stat_3")+"\n    8.7 m/s²\n"
			+LanguageAssets.GetText("stat_4")+"\n    17.2 " + LanguageAssets.GetText("stat_8") + "\n"
			+LanguageAssets.GetText("stat_5")+"\n    2.8707 x 10⁹ km\n"+LanguageAssets.GetText("stat_6")+"\n    30,589 " + LanguageAssets.GetText("stat_9") + "\n"
			+LanguageAssets.GetText("stat_7")+"\n    0.8 " + LanguageAssets.GetText("stat_10") + "\n"+LanguageAssets.GetText("stat_11")+"\n    97.8 " + LanguageAssets.GetText("stat_10") + "\n"
			+LanguageAssets.GetText("stat_12")+"\n    -195° C\n"+LanguageAssets.GetText("stat_13")+"\n    27\n"+LanguageAssets.GetText("stat_14")+"\n    "+LanguageAssets.GetText("stat_16")+"\n"
			, "probe_7_desc"
			,"Videos/Uranus.m4v", "Uranus-name", "Pioneer-name", "Uranus-ff", "Pioneer-ff"});
		dictionary.Add("Neptune", new string[]{"planet_8","probe_8", "planet_8_desc"
			, ""+LanguageAssets.GetText("stat_0")+"\n    1.0241 x 10²⁶\n"+LanguageAssets.GetText("stat_1")+"\n    49,528 km\n"
			+LanguageAssets.GetText("stat_2")+"\n    1.638 g/cm³\n"+LanguageAssets.GetText("stat_3")+"\n    11.0 m/s²\n"
			+LanguageAssets.GetText("stat_4")+"\n    16.1 " + LanguageAssets.GetText("stat_8") + "\n"
			+LanguageAssets.GetText("stat_5")+"\n    4.4984 x 10⁹\n"+LanguageAssets.GetText("stat_6")+"\n    59,800 " + LanguageAssets.GetText("stat_9") + "\n"
			+LanguageAssets.GetText("stat_7")+"\n    1.8 " + LanguageAssets.GetText("stat_10") + "\n"+LanguageAssets.GetText("stat_11")+"\n    28.3 " + LanguageAssets.GetText("stat_10") + "\n"
			+LanguageAssets.GetText("stat_12")+"\n    -200° C\n"+LanguageAssets.GetText("stat_13")+"\n    13\n"+LanguageAssets.GetText("stat_14")+"\n    "+LanguageAssets.GetText("stat_16")+"\n"
			, "probe_8_desc"
			,"Videos/Neptune.m4v", "Neptune-name", "Voyager-name", "Neptune-ff", "Voyager-ff"});
		dictionary.Add("Pluto", new string[]{"planet_9","probe_9", "planet_9_desc"
			, ""+LanguageAssets.GetText("stat_0")+"\n    1.3090 x 10²² kg\n"+LanguageAssets.GetText("stat_1")+"\n    2,390 km\n"
			+LanguageAssets.GetText("stat_2")+"\n    1.83 g/cm³\n"+LanguageAssets.GetText("stat_3")+"\n    0.6 m/s²\n"
			+LanguageAssets.GetText("stat_4")+"\n    153.3 " + LanguageAssets.GetText("stat_8") + "\n"
			+LanguageAssets.GetText("stat_5")+"\n    5.9064 x 10⁹ km\n"+LanguageAssets.GetText("stat_6")+"\n    90,588 " + LanguageAssets.GetText("stat_9") + "\n"
			+LanguageAssets.GetText("stat_7")+"\n    17.2 " + LanguageAssets.GetText("stat_10") + "\n"+LanguageAssets.GetText("stat_11")+"\n    122.5 " + LanguageAssets.GetText("stat_10") + "\n"
			+LanguageAssets.GetText("stat_12")+"\n    -225° C\n"+LanguageAssets.GetText("stat_13")+"\n    5\n"+LanguageAssets.GetText("stat_14")+"\n    "+LanguageAssets.GetText("stat_15")+""
			, "probe_9_desc"
			,"Videos/Pluto.m4v", "Pluto-name", "NewHorizons-name", "Pluto-ff", "NewHorizons-ff"});
		// The Moon entry reuses its primary keys in the secondary slots (planet_10,
		// planet_10_desc, Moon-name and Moon-ff), so getSecondary returns the same text. Its
		// statistics leave out the stat_13 row.
		dictionary.Add("Moon", new string[]{"planet_10","planet_10", "planet_10_desc"
			, ""+LanguageAssets.GetText("stat_0")+"\n    7.3447 x 10²² kg\n"+LanguageAssets.GetText("stat_1")+"\n    3,475 km\n"
			+LanguageAssets.GetText("stat_2")+"\n    3.34 g/cm³\n"+LanguageAssets.GetText("stat_3")+"\n    1.6 m/s²\n"
			+LanguageAssets.GetText("stat_4")+"\n    708.7 " + LanguageAssets.GetText("stat_8") + "\n"
			+LanguageAssets.GetText("stat_5")+"\n    3.8440 x 10⁵ km\n"+LanguageAssets.GetText("stat_6")+"\n    27.3 " + LanguageAssets.GetText("stat_9") + "\n"
			+LanguageAssets.GetText("stat_7")+"\n    5.1 " + LanguageAssets.GetText("stat_10") + "\n"+LanguageAssets.GetText("stat_11")+"\n    6.7 " + LanguageAssets.GetText("stat_10") + "\n"
			+LanguageAssets.GetText("stat_12")+"\n    -20° C\n"+LanguageAssets.GetText("stat_14")+"\n    "+LanguageAssets.GetText("stat_15")+""
			, "planet_10_desc"
			,"Videos/Moon.m4v", "Moon-name", "Moon-name", "Moon-ff", "Moon-ff"});
		// Rocket fills only the two name slots, both with the key launch; slots 2 to 9 are empty
		// strings.
		dictionary.Add("Rocket", new string[]{"launch","launch", "", "", "", "", "", "", "", ""});

		Definitions = dictionary;
	}
	/// <summary>
	/// Symbol values are stored per node in mSymbol and mSymbolSecondary; nothing in this class
	/// reads them.
	/// </summary>
	public enum Symbol{
		Planet,
		Star,
		Satellite,
		DwarfPlanet,
		Anomaly,
		SpinAble,
		Moon,
		MoonNoSpin
	}
	/// <summary>
	/// Runs once before NodeData is first used and fills definitionKeys without building
	/// Definitions, so listing the names does not touch LanguageAssets.
	/// </summary>
	static NodeData(){
		List<string> list = new List<string> ();
		list.Add ("Sun");
		list.Add ("Mercury");
		list.Add ("Venus");
		list.Add ("Earth");
		list.Add ("Mars");
		list.Add ("Jupiter");
		list.Add ("Saturn");
		list.Add ("Uranus");
		list.Add ("Neptune");
		list.Add ("Pluto");
		list.Add ("Moon");
		list.Add ("Rocket");
		NodeData.definitionKeys = list;
	}


}
