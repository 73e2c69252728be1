using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// The game's texts by key, read on first use from Resources/Translations.json.
/// </summary>
public class TranslationManager {
	static TranslationManager instance;
	Dictionary<string, string> texts;

	public static TranslationManager Instance {
		get {
			if (instance == null)
				instance = new TranslationManager { texts = JsonMapper.ToObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Translations").text) };
			return instance;
		}
	}

	/// <summary>An unknown key gives the key back.</summary>
	public string GetTranslation (string key) {
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
