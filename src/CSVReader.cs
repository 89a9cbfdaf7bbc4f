using UnityEngine;
using System.Collections.Generic;

public class CSVReader : MonoBehaviour {

	static Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
	static List<string> cols = new List<string>();

	// The first row names the columns, the first column names the rows; a row is found by its Name cell too.
	public static void Setup(TextAsset csv) {
		rows.Clear();
		cols.Clear();
		string[] lines = csv.text.Replace("\r", string.Empty).Split('\n');
		cols.AddRange(lines[0].Split(','));
		int name = cols.IndexOf("Name");
		for (int i = 1; i < lines.Length; i++) {
			if (lines[i].Length == 0) {
				continue;
			}
			string[] cells = lines[i].Split(',');
			rows[cells[0]] = cells;
			if (name > 0) {
				rows[cells[name]] = cells;
			}
		}
	}

	public static string GetByRowCol(string row, string col) {
		string[] cells;
		int c = cols.IndexOf(col);
		if (!rows.TryGetValue(row, out cells) || c < 0 || c >= cells.Length) {
			return string.Empty;
		}
		return cells[c];
	}
}
