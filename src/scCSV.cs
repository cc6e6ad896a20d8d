/*
 * Loads a text resource into rows of string fields and reads a field by row index and header
 * column name, as text, int, float or bool. LoadCSVFromResource must run first; each call replaces
 * the rows and columns, and a missing asset leaves the table empty. Find looks up a row index by
 * its first field for the getters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// A CSV table from a text asset. Fields may be quoted ("a, b" and "" for a quote); the header
/// row, when there is one, names the columns.
/// </summary>
public class scCSV
{
	private List<string[]> _rows = new List<string[]>();
	private Dictionary<string, int> _columns = new Dictionary<string, int>();

	public void LoadCSVFromResource(string name, bool hasHeader)
	{
		_rows.Clear();
		_columns.Clear();
		TextAsset asset = Resources.Load(name) as TextAsset;
		if (asset == null) {
			Debug.Log("CSV not found: " + name);
			return;
		}
		// Strips a leading byte-order mark so the first header name matches.
		_rows = Parse(asset.text.TrimStart('\uFEFF'));
		if (hasHeader && _rows.Count > 0) {
			string[] header = _rows[0];
			for (int i = 0; i < header.Length; i++) {
				// A duplicate header name keeps the later column's index.
				_columns[header[i].Trim()] = i;
			}
			_rows.RemoveAt(0);
		}
	}

	public int Length()
	{
		return _rows.Count;
	}

	public int Find(string key)
	{
		for (int i = 0; i < _rows.Count; i++) {
			if (_rows[i].Length > 0 && _rows[i][0] == key) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The field's text; "" for an unknown row or column.
	/// </summary>
	public string Get(int row, string column)
	{
		int col;
		if (row < 0 || row >= _rows.Count || !_columns.TryGetValue(column, out col) || col >= _rows[row].Length) {
			return string.Empty;
		}
		return _rows[row][col];
	}

	public int GetInt(int row, string column)
	{
		int value;
		if (int.TryParse(Get(row, column).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) {
			return value;
		}
		// A field like 2.7 fails the integer parse and becomes 2 by truncation through GetFloat;
		// unparsable text gives 0.
		return (int)GetFloat(row, column);
	}

	public float GetFloat(int row, string column)
	{
		float value;
		float.TryParse(Get(row, column).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		return value;
	}

	public bool GetBool(int row, string column)
	{
		string value = Get(row, column).Trim().ToLowerInvariant();
		return value == "true" || value == "1" || value == "yes";
	}

	private static List<string[]> Parse(string text)
	{
		List<string[]> rows = new List<string[]>();
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		bool lineHasData = false;
		for (int i = 0; i < text.Length; i++) {
			char c = text[i];
			if (quoted) {
				// Inside quotes a doubled quote adds one quote; commas and line breaks are kept as
				// text.
				if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') {
					field.Append('"');
					i++;
				} else if (c == '"') {
					quoted = false;
				} else {
					field.Append(c);
				}
			} else if (c == '"') {
				quoted = true;
				lineHasData = true;
			} else if (c == ',') {
				fields.Add(field.ToString());
				field.Length = 0;
				lineHasData = true;
			} else if (c == '\n' || c == '\r') {
				// Both \r and \n end a line; the \n of \r\n then meets an empty line and adds
				// nothing, while ",," gives a row of three empty fields.
				if (lineHasData || field.Length > 0) {
					fields.Add(field.ToString());
					rows.Add(fields.ToArray());
				}
				fields.Clear();
				field.Length = 0;
				lineHasData = false;
			} else {
				field.Append(c);
			}
		}
		// Keeps a last row that has no line break after it.
		if (lineHasData || field.Length > 0) {
			fields.Add(field.ToString());
			rows.Add(fields.ToArray());
		}
		return rows;
	}
}
