using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Texts of Resources/Localize.json, a flat object of key and text.
/// </summary>
public static class Localize
{
	private static Dictionary<string, string> texts;

	public static string Format(Strings key, params object[] args)
	{
		return Format(key.ToString(), args);
	}

	/// <summary>
	/// An unknown key gives the key itself.
	/// </summary>
	public static string Format(string key, params object[] args)
	{
		return TryFormat(key, args) ?? key;
	}

	public static string TryFormat(string key, params object[] args)
	{
		if (texts == null)
		{
			var asset = Resources.Load("Localize") as TextAsset;
			texts = asset != null ? JsonMapper.ToObject<Dictionary<string, string>>(asset.text) : new Dictionary<string, string>();
		}
		string text;
		if (key == null || !texts.TryGetValue(key, out text))
		{
			return null;
		}
		return args != null && args.Length > 0 ? string.Format(text, args) : text;
	}
}
