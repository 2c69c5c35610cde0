using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads a CSV TextAsset from Resources. The first row holds the column names; each later row
/// becomes a dictionary keyed by them. Values are ints where they parse as ints, then floats,
/// else strings.
/// </summary>
public class CSVReader {

	public static List<Dictionary<string, object>> Read(string file)
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		TextAsset data = Resources.Load(file) as TextAsset;
		string[] lines = data.text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
		string[] header = lines[0].Split(',');
		for (int i = 1; i < lines.Length; i++) {
			string[] values = lines[i].Split(',');
			Dictionary<string, object> entry = new Dictionary<string, object>();
			for (int j = 0; j < header.Length && j < values.Length; j++) {
				entry[header[j].Trim()] = ParseValue(values[j].Trim());
			}
			list.Add(entry);
		}
		return list;
	}

	static object ParseValue(string value)
	{
		int n;
		float f;
		if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
			return n;
		if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		return value;
	}
}
