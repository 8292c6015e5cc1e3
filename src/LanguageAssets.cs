using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The app's texts in each language, from the table Resources/Languages.txt: a header row naming
/// the languages, then one row a key, one tab-separated cell a language. An empty cell falls back
/// to English, and a key the table doesn't hold is shown as it is.
/// </summary>
public class LanguageAssets
{
	public static string currentLanguage = "English";

	static List<string> languages;
	static Dictionary<string, string[]> table;

	public static string[] allLanguages
	{
		get
		{
			Load();
			return languages.ToArray();
		}
	}

	public static string GetText(string key)
	{
		return GetText(key, currentLanguage);
	}

	public static string GetText(string key, string language)
	{
		Load();
		string[] row;
		if (!table.TryGetValue(key, out row))
			return key;
		int column = languages.IndexOf(language);
		if (column >= 0 && column < row.Length && row[column] != string.Empty)
			return row[column];
		return row[languages.IndexOf("English")];
	}

	// The table is read once, on the first text asked for.
	static void Load()
	{
		if (table != null)
			return;
		table = new Dictionary<string, string[]>();
		string[] lines = (Resources.Load("Languages") as TextAsset).text.Split('\n');
		languages = new List<string>(lines[0].TrimEnd('\r').Split('\t'));
		languages.RemoveAt(0);
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].TrimEnd('\r').Split('\t');
			if (cells[0].Length == 0)
				continue;
			string[] row = new string[cells.Length - 1];
			System.Array.Copy(cells, 1, row, 0, row.Length);
			table[cells[0]] = row;
		}
	}
}
