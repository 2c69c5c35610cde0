using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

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
		if (data == null) {
			Debug.LogError("CSVReader: no TextAsset named " + file + " in Resources");
			return list;
		}

		string[] lines = data.text.Split('\n');
		int row = 0;
		List<string> header = null;
		for (; row < lines.Length; row++) {
			string line = lines[row].TrimEnd('\r');
			if (line.Trim().Length == 0)
				continue;
			header = SplitLine(line);
			row++;
			break;
		}
		if (header == null)
			return list;

		for (; row < lines.Length; row++) {
			string line = lines[row].TrimEnd('\r');
			if (line.Trim().Length == 0)
				continue;

			List<string> values = SplitLine(line);
			Dictionary<string, object> entry = new Dictionary<string, object>();
			for (int j = 0; j < header.Count; j++) {
				string value = j < values.Count ? values[j] : "";
				entry[header[j]] = ParseValue(value);
			}
			list.Add(entry);
		}
		return list;
	}

	//splits one line on commas; a field in double quotes may hold commas and "" for a quote
	static List<string> SplitLine(string line)
	{
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++) {
			char c = line[i];
			if (quoted) {
				if (c == '"') {
					if (i + 1 < line.Length && line[i + 1] == '"') {
						field.Append('"');
						i++;
					} else {
						quoted = false;
					}
				} else {
					field.Append(c);
				}
			} else if (c == '"') {
				quoted = true;
			} else if (c == ',') {
				fields.Add(field.ToString().Trim());
				field.Length = 0;
			} else {
				field.Append(c);
			}
		}
		fields.Add(field.ToString().Trim());
		return fields;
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
