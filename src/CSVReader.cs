using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Reads a CSV table from Resources: one dictionary a row, keyed by the header row. A value is an
/// int where it reads as one, else a float, else a string.
/// </summary>
public class CSVReader
{
	public static List<Dictionary<string, object>> Read(string file)
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		TextAsset data = Resources.Load(file) as TextAsset;
		string[] lines = data.text.Replace("\r", "").Split('\n');
		string[] header = lines[0].Split(',');
		for (int i = 1; i < lines.Length; i++) {
			if (lines[i].Trim() == "") continue;
			string[] values = lines[i].Split(',');
			Dictionary<string, object> entry = new Dictionary<string, object>();
			for (int j = 0; j < header.Length && j < values.Length; j++) {
				string value = values[j].Trim();
				int n;
				float f;
				if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) entry[header[j].Trim()] = n;
				else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) entry[header[j].Trim()] = f;
				else entry[header[j].Trim()] = value;
			}
			list.Add(entry);
		}
		return list;
	}
}
