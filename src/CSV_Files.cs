using UnityEngine;
using System.Collections.Generic;

public class CSV_Files : MonoBehaviour {

	static Dictionary<string, TextAsset> files = new Dictionary<string, TextAsset>();

	// The data tables (PonyData, MoveData, ClassMatch, BaseStats) from Resources, in every scene.
	public static TextAsset GetCSV(string c) {
		if (!files.ContainsKey(c)) {
			files[c] = Resources.Load(c) as TextAsset;
		}
		return files[c];
	}
}
