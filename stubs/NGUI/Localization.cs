// Stand-in for the NGUI UI toolkit's localization: the current language kept in PlayerPrefs, texts from the CSV text asset "Localization".
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	const string LanguageKey = "Language";

	static string mSource;
	static string[] mLanguages = new string[0];
	static Dictionary<string, string[]> mTable = new Dictionary<string, string[]>();

	// The saved language, else the first language column.
	public static string language
	{
		get { Load(); return Saved(); }
		set {
			PlayerPrefs.SetString(LanguageKey, value);
			UIRoot.Broadcast("OnLocalize");
		}
	}

	// The key's text in the current language; a language without a column and an empty cell read the first column; a missing key returns the key.
	public static string Get(string key)
	{
		string[] row;
		if (key == null || !Table().TryGetValue(key, out row)) return key;
		int col = System.Array.IndexOf(mLanguages, Saved());
		if (col < 0 || col >= row.Length || row[col].Length == 0) col = 0;
		return col < row.Length ? row[col] : "";
	}

	// Drops the cached table; the next use reads the asset again.
	public static void Reload()
	{
		mSource = null;
		mLanguages = new string[0];
		mTable = new Dictionary<string, string[]>();
	}

	static string Saved() { return PlayerPrefs.GetString(LanguageKey, mLanguages.Length > 0 ? mLanguages[0] : "English"); }

	static Dictionary<string, string[]> Table() { Load(); return mTable; }

	static void Load()
	{
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		string text = asset != null ? asset.text : null;
		if (text == mSource) return;
		Reload();
		mSource = text;
		if (text == null) return;
		List<List<string>> rows = ParseCsv(text);
		if (rows.Count == 0) return;
		mLanguages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
		for (int i = 1; i < rows.Count; i++) {
			List<string> r = rows[i];
			if (r[0].Length == 0) continue;
			mTable[r[0]] = r.GetRange(1, r.Count - 1).ToArray();
		}
	}

	// Rows of fields; a double-quoted field may hold commas, line breaks and "" for a quote. Blank lines are skipped.
	static List<List<string>> ParseCsv(string text)
	{
		var rows = new List<List<string>>();
		var row = new List<string>();
		var field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i <= text.Length; i++) {
			char c = i < text.Length ? text[i] : '\n';
			if (quoted) {
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			} else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
			else if (c == '\n') {
				row.Add(field.ToString());
				field.Clear();
				if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
				row = new List<string>();
			} else if (c != '\r') field.Append(c);
		}
		return rows;
	}
}
