using UnityEngine;

public class TextManager : MonoBehaviour {

	// Reads the language file from Resources: each key line is followed by its text.
	public static void LoadLanguage(string language) {
		TextAsset file = Resources.Load(language) as TextAsset;
		Globals.txtList.Clear();
		foreach (string line in file.text.Split('\n')) {
			Globals.txtList.Add(line.TrimEnd('\r'));
		}
	}

	public static string GetText(string key) {
		int i = Globals.txtList.IndexOf(key);
		if (i < 0 || i + 1 >= Globals.txtList.Count) {
			return string.Empty;
		}
		return Globals.txtList[i + 1];
	}
}
